/*
 * One combo box entry: a port name, plus IsExist and PortFullName, which raise change
 * notifications. SerialPortCombox rewrites IsExist and PortFullName on each refresh so bound views
 * update. PortName is set when the entry is created and raises no notification.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelveFen
{
    public class SerialPortItem : INotifyPropertyChanged
    {
        public string PortName { get; set; }

        private bool _isExist;
        public bool IsExist
        {
            get
            {
                return _isExist;
            }
            set
            {
                _isExist = value;
                // Raised on every set, even when the value does not change, so each refresh
                // notifies for every port it marks.
                OnPropertyChanged("IsExist");
            }
        }
        private string _portFullName;
        public string PortFullName
        {
            get
            {
                return _portFullName;
            }
            set
            {
                _portFullName = value;
                OnPropertyChanged("PortFullName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
