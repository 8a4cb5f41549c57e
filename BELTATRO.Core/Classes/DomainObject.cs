/*
 * Serves as a base for domain entities, combining change notification, change tracking through a
 * ListAction flag, and DataAnnotations validation reported through INotifyDataErrorInfo. The audit
 * property setters route through OnPropertyChanged, which notifies listeners, switches Action to
 * Modified once the object is initialized, and revalidates the changed property. Validation
 * results live in a lazily created Prism ErrorsContainer whose callback raises ErrorsChanged.
 * SetInitialization must run before edits count as modifications, and ResetAction returns Action
 * to Normal.
 */
using BELTATRO.Core.Models;
using Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using ValidationResult = System.Windows.Controls.ValidationResult;

namespace BELTATRO.Core.Classes
{
    public abstract class DomainObject : INotifyDataErrorInfo, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected AppUser _createdBy;
        public AppUser CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; OnPropertyChanged(nameof(CreatedBy)); }
        }

        protected DateTime _createdDate;
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; OnPropertyChanged(nameof(CreatedDate)); }
        }

        protected AppUser _modifiedBy;
        public AppUser ModifiedBy
        {
            get { return _modifiedBy; }
            set { _modifiedBy = value; OnPropertyChanged(nameof(ModifiedBy)); }
        }

        protected DateTime _modifiedDate;
        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set { _modifiedDate = value; OnPropertyChanged(nameof(ModifiedDate)); }
        }

        #region Properties
        /// <summary>
        /// Gates change tracking: until this is true, property changes leave Action untouched;
        /// being an auto-property, setting it raises no notification itself.
        /// </summary>
        public bool IsInitialized { get; set; }

        public bool IsSelected { get; set; }

        public ListAction Action { get; set; }

        #endregion

        public void setEventHandler(PropertyChangedEventHandler handler)
        {
            PropertyChanged += handler;            
        }

        /// <summary>
        /// Validation runs on the calling thread; an unknown name's ArgumentException is ignored
        /// and ErrorsChanged fires on the same thread as PropertyChanged.
        /// </summary>
        public  void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            // Added objects stay Added; otherwise an initialized object becomes Modified. For
            // example, Action Normal with IsInitialized true, setting ModifiedBy turns Action into
            // Modified.
            if (Action != ListAction.Added) if (IsInitialized && !name.Equals("IsInitialized")) Action = ListAction.Modified; // this will make sure that disable inserted data
            // Validate Property
            try { ValidateProperty(name); } catch (ArgumentException) { }
        }

        #region Error Handling
        protected ErrorsContainer<ValidationResult> _errorsContainer;
        protected ErrorsContainer<ValidationResult> ErrorsContainer
        {
            get
            {
                if (_errorsContainer == null)
                {
                    // Created on first access; the callback raises ErrorsChanged whenever
                    // SetErrors changes a property's error list.
                    _errorsContainer = new ErrorsContainer<ValidationResult>(pn => RaiseErrorsChanged(pn));
                }
                return _errorsContainer;
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => ErrorsContainer.HasErrors;

        public IEnumerable GetErrors(string propertyName)
        {
            // Converts each stored result to its ErrorContent text, so binding consumers receive
            // plain message strings.
            return ErrorsContainer.GetErrors(propertyName).ToList().ConvertAll(x => x.ErrorContent.ToString());            
        }

        protected void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected Dictionary<string, List<string>> propErrors = new Dictionary<string, List<string>>();
        protected void OnPropertyErrorsChanged(string p)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(p));
        }

        protected void ValidateProperty(string propertyName)
        {
            // The copy is cleared straight away, so this is effectively an empty list and the
            // property's previous errors are replaced wholesale by SetErrors below.
            var results = ErrorsContainer.GetErrors(propertyName).ToList();
            results.Clear();
            var propertyInfo = GetType().GetRuntimeProperty(propertyName);

            if (propertyInfo == null)
            {
                throw new ArgumentException("Invalid property name", propertyName);
            }

            // validate the property
            var validateResult = TryValidateProperty(propertyInfo, results);

            // The field is non-null here because the ErrorsContainer getter above has already
            // created it.
            _errorsContainer.SetErrors(propertyName, results);
        }

        public bool ValidateProperties()
        {
            var results = new List<string>();
            // Only properties carrying a ValidationAttribute are checked; other properties keep
            // whatever errors they already had.
            var objectProperties = this.GetType().GetRuntimeProperties().Where(c => c.GetCustomAttributes(typeof(ValidationAttribute)).Any());
            
            foreach (var property in objectProperties)
            {
                var validationResults = new List<ValidationResult>();
                TryValidateProperty(property, validationResults);
                ErrorsContainer.SetErrors(property.Name, validationResults);
            }
            // Returns true when errors exist, so a true result means the object is invalid.
            return ErrorsContainer.HasErrors;
        }

        private  bool TryValidateProperty(PropertyInfo propertyInfo, List<ValidationResult> propertyErrors)
        {
            var validationContext = new ValidationContext(this)
            {
                MemberName = propertyInfo.Name
            };

            var validationResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            var propertyValue = propertyInfo.GetValue(this);
            // Because MemberName is set, only the attributes on this one property are evaluated,
            // against its current value.
            var result = Validator.TryValidateProperty(propertyValue, validationContext, validationResults);
            if (validationResults.Any())
            {
                // Each DataAnnotations message becomes a WPF ValidationResult marked invalid.
                propertyErrors.AddRange(validationResults.Select(c => new ValidationResult(false, c.ErrorMessage)));
            }

            return result;

        }

        #endregion

        public virtual void SetInitialization()
        {
            IsInitialized = true;
        }

        public virtual void ResetAction()
        {
            Action = ListAction.Normal;
        }
    }
}
