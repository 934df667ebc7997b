/*
 * View model for a summary window that lists success, warning and error messages in three separate
 * lists. Each Visibility flag is true when its list has at least one item. Each list setter raises
 * change notifications for both the list and its flag. The OK command closes the window through
 * the window service.
 */
using System.Windows;
using System.Windows.Input;
using Electre_Terra.Base;
using Electre_Terra.Services.Interfaces;
using Electre_Terra.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace Electre_Terra.ViewModel
{
    public class ResumeUploadSqzViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These start empty, so all three Visibility flags are false until a list is assigned.
        /// </summary>
        private List<string> _warningItemsSource = new List<string>();
        private List<string> _errorItemsSource = new List<string>();
        private List<string> _successItemsSource = new List<string>();

        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }


        #region properties
        /// <summary>
        /// These flags are only re-read when a list setter raises their notification; adding items
        /// to the current list does not update them.
        /// </summary>
        public bool VisibilitySuccess => SuccessItemsSource.Count > 0;

        public bool VisibilityWarning => WarningItemsSource.Count > 0;

        public bool VisibilityError => ErrorItemsSource.Count > 0;

        public ResumeUploadSqzViewModel(IWindowService service)
        {
            _windowService = service;
            OkCommand = new RelayCommand(OnOk);
        }

        public ICommand OkCommand { get; }

        public List<string> WarningItemsSource
        {
            get
            {
                return _warningItemsSource;
            }
            set
            {
                // Assigning the same list instance returns early without notifying. To refresh the
                // view after changing items, assign a new list.
                if (_warningItemsSource == value)
                {
                    return;
                }

                // The flag notification follows the list one, so a bound view re-reads the
                // visibility after the new list is in place.
                _warningItemsSource = value;
                OnPropertyChanged("WarningItemsSource");
                OnPropertyChanged("VisibilityWarning");
            }
        }

        public List<string> ErrorItemsSource
        {
            get
            {
                return _errorItemsSource;
            }
            set
            {
                if (_errorItemsSource == value)
                {
                    return;
                }

                _errorItemsSource = value;
                OnPropertyChanged("ErrorItemsSource");
                OnPropertyChanged("VisibilityError");
            }
        }

        public List<string> SuccessItemsSource
        {
            get
            {
                return _successItemsSource;
            }
            set
            {
                if (_successItemsSource == value)
                {
                    return;
                }

                _successItemsSource = value;
                OnPropertyChanged("SuccessItemsSource");
                OnPropertyChanged("VisibilitySuccess");

            }
        }
        #endregion

        #region methods
        /// <summary>
        /// OK does nothing when no window service was given.
        /// </summary>
        void OnOk()
        {
            if (_windowService != null)
            {
                _windowService.Close();
            }
        }
        #endregion

        #region members
        /// <summary>
        /// Set only through the constructor; it can be null, which OnOk allows for.
        /// </summary>
        private IWindowService _windowService;
        #endregion
    }
}
