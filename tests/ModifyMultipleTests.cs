using System.ComponentModel;
using System.Reflection;
using DevExpress.XtraEditors;
using PelteDex.ZalbeNo;
using TelnoBex.Classes;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>Part 008: the "set one type on a family" dialog the updater opens.</summary>
    public class ModifyMultipleTests
    {
        /// <summary>The user picks a family, then one of its types: OK unlocks; picking another family clears the type and locks OK again.</summary>
        [Fact]
        public void PickingAFamilyOffersItsTypesAndOkNeedsBoth()
        {
            var dome = new ProductNew { FamilyName = "AXIS Dome" };
            dome.SymbolNames = new BindingList<FamilySymbolSelection> { new FamilySymbolSelection("P3265", "P3265-LVE", "", dome) };
            var bullet = new ProductNew { FamilyName = "AXIS Bullet" };
            bullet.SymbolNames = new BindingList<FamilySymbolSelection> { new FamilySymbolSelection("M2035", "M2035-LE", "", bullet), new FamilySymbolSelection("M2036", "M2036-LE", "", bullet) };

            using (var form = new ModifyMultiple(new BindingList<ProductNew> { dome, bullet }))
            {
                form.Show();
                var ok = (SimpleButton)typeof(ModifyMultiple).GetField("OKButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

                form.FamilyName.EditValue = bullet;
                Assert.Same(bullet.SymbolNames, form.SelectedSymbol.Properties.DataSource);
                Assert.False(ok.Enabled);

                form.SelectedSymbol.EditValue = bullet.SymbolNames[1];
                Assert.True(ok.Enabled);

                form.FamilyName.EditValue = dome;
                Assert.Null(form.SelectedSymbol.EditValue);
                Assert.False(ok.Enabled);
            }
        }
    }
}
