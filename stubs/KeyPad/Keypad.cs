// Stand-in for the KeyPad library, which cannot be had: a small numeric keypad dialog. Digits, a
// decimal point and backspace build the number; OK closes it with DialogResult true, and Result
// holds the typed number as text.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace KeyPad
{
    public class Keypad : Window
    {
        readonly TextBox _display = new TextBox { FontSize = 28, IsReadOnly = true, Margin = new Thickness(5) };

        public Keypad(Window owner)
        {
            Owner = owner;
            Title = "输入数量";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            var keys = new UniformGrid { Columns = 3 };
            foreach (var key in new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "←" })
            {
                var button = new Button { Content = key, FontSize = 24, Width = 70, Height = 60, Margin = new Thickness(3) };
                button.Click += (s, e) => Press(key);
                keys.Children.Add(button);
            }
            var ok = new Button { Content = "确定", FontSize = 20, Height = 50, Margin = new Thickness(3), IsDefault = true };
            ok.Click += (s, e) => { Result = _display.Text; DialogResult = true; };
            var cancel = new Button { Content = "取消", FontSize = 20, Height = 50, Margin = new Thickness(3), IsCancel = true };

            var panel = new StackPanel();
            panel.Children.Add(_display);
            panel.Children.Add(keys);
            panel.Children.Add(ok);
            panel.Children.Add(cancel);
            Content = panel;
        }

        /// <summary>
        /// The typed number as text, set when OK is pressed.
        /// </summary>
        public string Result { get; private set; }

        void Press(string key)
        {
            var text = _display.Text;
            if (key == "←")
                _display.Text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            else if (key != "." || !text.Contains("."))
                _display.Text = text + key;
        }
    }
}
