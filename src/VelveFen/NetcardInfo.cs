/*
 * Holds a network card's name, description, IP text and an IPAndMAC object, and keeps a combined
 * display string, AllName. Setting Name, Description or IP rebuilds AllName and raises change
 * notifications, so bound views refresh. Replacing IPandMAC raises nothing and does not touch
 * AllName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelveFen
{
    public class NetcardInfo : INotifyPropertyChanged
    {

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                // Example: Name "eth0" and Description "Card" give "eth0:Card " followed by the
                // text that string concatenation gets from the IPandMAC object.
                AllName = Name + ":" + Description + " " + IPandMAC;
                OnPropertyChanged("AllName");
                OnPropertyChanged("Name");
            }
        }
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
                AllName = Name + ":" + Description + " " + IPandMAC;
                OnPropertyChanged("AllName");
            }
        }
        /// <summary>
        /// Starts as an instance so the concatenations have an object to append; assigning a new
        /// one leaves AllName unchanged until another setter runs.
        /// </summary>
        private IPAndMAC _ipAndMAC = new IPAndMAC();
        public IPAndMAC IPandMAC
        {
            get
            {
                return _ipAndMAC;
            }
            set
            {
                _ipAndMAC = value;
            }
        }
        private string ip;
        public string IP
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
                OnPropertyChanged("IP");
                // Unlike the Name and Description setters, this one appends the IP string rather
                // than IPandMAC, so the tail of AllName depends on which setter ran last.
                AllName = Name + ":" + Description + " " + IP;
                OnPropertyChanged("AllName");
            }
        }
        private string allName;
        public string AllName
        {
            get
            {
                return allName;
            }
            set
            {
                allName = value;
                OnPropertyChanged("AllName");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName would supply the calling property's name, but every call here passes
        /// the name explicitly; the null-conditional skips raising when nothing is subscribed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
