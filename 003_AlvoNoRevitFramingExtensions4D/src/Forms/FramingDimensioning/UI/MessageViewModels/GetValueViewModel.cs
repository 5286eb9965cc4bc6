/*
 * Holds one text entry for a prompt dialog and enables its Ok command only while the entry is
 * acceptable. The view model listens to its own Value notifications so that the command re-checks
 * its availability after each edit. Ok closes the view with a true result.
 */
using System;
using System.Linq;
using AlvoNo.Utilities.FileUtils;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using AlvoNo.Wpf.Extensions.Base;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.MessageViewModels
{
    public class GetValueViewModel : ViewModelBaseForDetails
    {
        #region Fields

        private string _initialValue;
        private string _value;
        private string[] _reservedValues;
        #endregion Fields
        #region Constructors


        /// <summary>
        /// Starts from an empty string, so Ok stays disabled until something other than an empty
        /// entry is typed.
        /// </summary>
        public GetValueViewModel()
            : this(string.Empty)
        {
        }

        public void SetReservedValues(string[] reservedValues)
        {
            // No notification is raised here, so the new list is only consulted the next time Ok's
            // availability is checked.
            _reservedValues = reservedValues;
        }

        public GetValueViewModel(string initialValue)
        {
            _initialValue = initialValue;
            Value = _initialValue;

            // Commands are created before the handler is attached, because the handler calls
            // OkCommand.
            InitializeCommands();
            InitializeHandlers();
        }
        #endregion Constructors
        #region Properties

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }


        public RelayCommand OkCommand { get; private set; }

        #endregion Properties

        #region Methods

        private void ExecuteOkCommand(object parameter)
        {
            CloseView(true);
        }

        private bool CanExecuteOkCommand(object parameter)
        {
            // Example: with reserved {"A","B"} and initial "A", entering "B" or "A" keeps Ok
            // disabled. Entering "C" enables it only if the file name check also passes.
            if(_reservedValues != null && _reservedValues.Contains(_value))
            {
                return false;
            }
            return _initialValue != Value && FileNameUtils.IsFileNameValid(_value, false);
        }
        private void InitializeCommands()
        {
            OkCommand = new RelayCommand(ExecuteOkCommand, CanExecuteOkCommand);
        }

        private void InitializeHandlers()
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Value))
                {
                    OkCommand.OnCanExecuteChanged();
                }
            };
        }
        #endregion Methods
    }
}
