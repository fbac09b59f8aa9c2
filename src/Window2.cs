using System.Windows;

namespace RadarControl
{
    /// <summary>
    /// The second window: its image follows the pointer, and its meter shows while the map is pressed.
    /// </summary>
    public partial class Window2 : Window
    {
        public Window2()
        {
            InitializeComponent();
        }
    }
}
