using System;
using System.Globalization;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// Text box for a decimal value kept between MinValue and MaxValue and rounded to
    /// DecimalPlaces. Typed text is taken when Enter is pressed or the field loses focus; text
    /// that is not a number puts the current value back. The Up and Down keys step by Increment.
    /// </summary>
    internal class AdvancedNumericUpDown : AdvancedTextBox
    {
        public decimal Value
        {
            get => value;
            set
            {
                var v = normalize(value);
                if (v != this.value)
                {
                    this.value = v;
                    showValue();
                    EvValueChanged();
                }
                else
                {
                    showValue();
                }
            }
        }

        public decimal MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                if (maxValue < minValue) maxValue = minValue;
                Value = this.value;
            }
        }

        public decimal MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                if (minValue > maxValue) minValue = maxValue;
                Value = this.value;
            }
        }

        public decimal Increment { get; set; } = 1;

        public int DecimalPlaces
        {
            get => decimalPlaces;
            set
            {
                decimalPlaces = value;
                Value = this.value;
            }
        }

        public new SqThemeComponentInputBox Style
        {
            get => style;
            set
            {
                style = value;
                base.Style = value.Body;
            }
        }

        public new bool TabStop
        {
            get => Body.TabStop;
            set => Body.TabStop = value;
        }

        public event Action EvValueChanged = () => { };

        private decimal value = 0;
        private decimal minValue = 0;
        private decimal maxValue = 100;
        private int decimalPlaces = 0;
        private SqThemeComponentInputBox style;

        public AdvancedNumericUpDown() : base()
        {
            // Registered here, before any outside handler, so the typed value is taken before
            // those handlers run.
            EvEnterKeyPressed += commitText;
            EvBodyLostFocus += commitText;
            Body.KeyDown += onBodyKeyDown;
            Body.MouseWheel += onBodyMouseWheel;

            showValue();
        }

        public new void Focus()
        {
            FocusWithSelectAll();
        }

        private decimal normalize(decimal v)
        {
            v = Math.Round(v, decimalPlaces, MidpointRounding.AwayFromZero);
            return Math.Min(Math.Max(v, minValue), maxValue);
        }

        private void showValue()
        {
            Text = value.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        private void commitText()
        {
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var v))
            {
                Value = v;
            }
            else
            {
                showValue();
            }
        }

        private void onBodyKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                commitText();
                Value += e.KeyCode == Keys.Up ? Increment : -Increment;
                Body.SelectAll();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void onBodyMouseWheel(object? sender, MouseEventArgs e)
        {
            if (!Body.Focused) return;
            commitText();
            // One Increment per notch in the wheel's direction, as on the side handle.
            Value += Increment * (e.Delta < 0 ? -1 : 1);
        }
    }
}
