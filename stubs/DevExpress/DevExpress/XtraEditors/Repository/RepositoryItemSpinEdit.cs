// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit: range/step settings of a SpinEdit.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue, increment = 1m;
        private bool isFloatValue = true;

        public RepositoryItemSpinEdit()
        {
            Buttons.Clear();
            Buttons.DefaultButton = new EditorButton(ButtonPredefines.Combo);
            Buttons.Add(Buttons.DefaultButton);
        }

        public override string EditorTypeName => "SpinEdit";
        public decimal MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get => increment; set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnPropertiesChanged(); } }
        public bool AllowMouseWheel { get; set; } = true;
        public SpinStyles SpinStyle { get; set; }

        /// <summary>True when MinValue/MaxValue bound the value (both zero means no limit).</summary>
        public bool HasRange => minValue != 0m || maxValue != 0m;

        public decimal Clamp(decimal value)
        {
            if (!isFloatValue) value = Math.Round(value);
            if (HasRange) value = Math.Max(minValue, Math.Min(maxValue, value));
            return value;
        }

        protected override string GetDisplayTextCore(object editValue)
        {
            if (!string.IsNullOrEmpty(DisplayFormat.FormatString) || (UseMaskAsDisplayFormat && !string.IsNullOrEmpty(GetMaskExpression())))
                return base.GetDisplayTextCore(editValue);
            if (!isFloatValue && editValue is IConvertible c)
            {
                try { return Convert.ToDecimal(c).ToString("0", CultureInfo.CurrentCulture); } catch (FormatException) { } catch (InvalidCastException) { }
            }
            return base.GetDisplayTextCore(editValue);
        }

        protected override BaseEdit CreateEditorCore() => new SpinEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemSpinEdit s) { minValue = s.minValue; maxValue = s.maxValue; increment = s.increment; isFloatValue = s.isFloatValue; AllowMouseWheel = s.AllowMouseWheel; }
        }
    }
}
