/*
 * Fills four bindable product fields once, when the view model is initialized. Name and type come
 * from static configuration, the version from a resolved version helper, and the description from
 * localized text chosen by the configured rule type.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Logic.Config;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using System.Threading.Tasks;

namespace Logic.ViewModels {

    public partial class AboutViewModel : BaseViewModel {

        [ObservableProperty]
        private string _productName;

        [ObservableProperty]
        private string _productType;

        [ObservableProperty]
        private string _productVersion;

        [ObservableProperty]
        private string _productDesc;

        public override Task InitializeAsync() {
            LoadProductInfo();
            LoadProductDesc();

            return Task.CompletedTask;
        }

        private void LoadProductInfo() {
            ProductName = StaticConfig.AppDisplayName;
            ProductType = StaticConfig.Version.ToString();

            var version = DI.Resolve<IProductVersionHelper>().GetCurrentVersionString();
            // Keeps only the part before the first '+', so "1.4.2+a1b2" shows as "1.4.2". A string
            // with no '+' is kept whole.
            ProductVersion = version.Split('+')[0];
        }

        private void LoadProductDesc() {
            // ADNR gets an empty description. Any rule type not listed here leaves ProductDesc
            // unchanged.
            switch (StaticConfig.Rule.Type) {
                case RuleNum.ZENRENEX:
                    ProductDesc = Gen.about_productDescZenrenex;
                    break;

                case RuleNum.RID:
                    ProductDesc = Gen.about_productDescRid;
                    break;

                case RuleNum.ADNR:
                    ProductDesc = "";
                    break;
            }
        }
    }
}
