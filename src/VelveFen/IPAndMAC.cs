namespace VelveFen
{
    /// <summary>
    /// A network card's address and hardware address; its text is what NetcardInfo shows in AllName.
    /// </summary>
    public class IPAndMAC
    {
        public string IP { get; set; }
        public string MAC { get; set; }

        public override string ToString()
        {
            return (IP + " " + MAC).Trim();
        }
    }
}
