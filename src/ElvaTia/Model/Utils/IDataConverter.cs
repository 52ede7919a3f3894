namespace ElvaTia.Model.Utils
{
    /// <summary>
    /// Converts a value for UI use, with an optional parameter; there is no reverse conversion.
    /// </summary>
    public interface IDataConverter
    {
        /// <summary>
        /// 将输入值转换为UI使用的值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        object Convert(object value, object parameter);
    }
}
