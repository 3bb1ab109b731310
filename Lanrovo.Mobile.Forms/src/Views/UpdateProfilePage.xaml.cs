using System.ComponentModel;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Personal information: name, e-mail, phone, ZIP code, gender and birthday, as
    /// UpdateProfileViewModel loads and saves them.
    /// </summary>
    public partial class UpdateProfilePage : TalvabexEntryPage<UpdateProfileViewModel>
    {
        public UpdateProfilePage()
        {
            InitializeComponent();
            SetupEntryScrolling(scrollView, 10);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public override void Stop()
        {
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            base.Stop();
        }

        /// <summary>
        /// The pickers show the loaded profile; the Genders list is in GenderType's order.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(UpdateProfileViewModel.Gender))
                genderPicker.SelectedIndex = (int)(ViewModel.Gender ?? GenderType.NotProvided);
            else if (e.PropertyName == nameof(UpdateProfileViewModel.DateOfBirth) && ViewModel.DateOfBirth.HasValue)
                birthdayPicker.Date = ViewModel.DateOfBirth.Value;
        }

        private void GenderSelected(object sender, System.EventArgs e)
        {
            if (genderPicker.SelectedIndex >= 0)
                ViewModel.Gender = (GenderType)genderPicker.SelectedIndex;
        }

        private void BirthdaySelected(object sender, DateChangedEventArgs e)
        {
            if (ViewModel.DateOfBirth != null || e.NewDate.Date != System.DateTime.Today)
                ViewModel.DateOfBirth = e.NewDate;
        }
    }
}
