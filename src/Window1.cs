/*
 * A topmost window that, on each 0.1-second timer tick, lowers its own opacity by 0.05 until it
 * closes, then hides the meter and shows the image on Groal.SecondWindow. Mouse movement over this
 * window moves that image and meter to follow the cursor. Clicking the window or closing it shuts
 * down the whole application.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace WpfApplication1
{
    /// <summary>
    /// Window1.xaml の相互作用ロジック
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>タイマー</summary>
        private DispatcherTimer timer;
        /// <summary>不透明度</summary>
        private double Opacity_d = 1;
        public Window1()
        {
            // 前面に表示、非表示(true,false)
            this.Topmost = true;
            this.timer = new DispatcherTimer();

            InitializeComponent();

            // タイマータイムアウト時にフェードアウト開始
            this.timer.Tick += new EventHandler(fadeOut);
            // 指定秒ごとにフェードアウトするタイマー
            this.timer.Interval = TimeSpan.FromSeconds(0.1);
        }
        /// <summary>
        /// フェードアウト処理
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void fadeOut(object o, EventArgs s)
        {
            // The opacity is applied before the step is subtracted, so the window shows 1, 0.95,
            // 0.9 and so on, closing after about 20 ticks, roughly two seconds.
            this.Opacity = Opacity_d;
            Opacity_d = Opacity_d - 0.05;
            if (Opacity_d <= 0)
            {
                this.timer.Stop();
                //メーター非表示
                Groal.SecondWindow.meter.Visibility = Visibility.Hidden;
                //Groalルート表示
                Groal.SecondWindow.image.Visibility = Visibility.Visible;
                // If win1_Closed is attached to Closed, closing here also ends the application.
                this.Close();
            }
        }



        /// <summary>
        /// 画像クリックイベント
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void win1_MouseDown(object o, MouseButtonEventArgs s)
        {
            // The message box blocks, so shutdown happens only after the user dismisses it.
            MessageBox.Show("Groal travel");
            // プログラム終了
            Application.Current.Shutdown();
        }
        /// <summary>
        /// ウィンドウ終了イベント
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void win1_Closed(object o, EventArgs s)
        {
            // プログラム終了
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Groalルートイベント（画像変更）
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void Image_MouseEnter(object o, MouseEventArgs s)
        {
            image.Source = new BitmapImage(new Uri("/Images/Groal travel2.png", UriKind.Relative));
        }
        /// <summary>
        /// Groalルートイベント（画像変更）
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void Image_MouseLeave(object o, MouseEventArgs s)
        {
            image.Source = new BitmapImage(new Uri("/Images/Groal travel.png", UriKind.Relative));
        }
        /// <summary>
        /// マウス制御イベント
        /// </summary>
        /// <param name="o"></param>
        /// <param name="s"></param>
        void Window1_MouseMove(object o, MouseEventArgs s)
        {
            Point position = s.GetPosition(this);
            // The margins assume a 1920×1080 area and keep a 160×160 box centred on the cursor.
            // For example, with X = 500 the left margin is 420, the right margin is 1340, and the
            // width is 1920 − 420 − 1340 = 160.
            Groal.SecondWindow.image.Margin = new Thickness(
            position.X - 80, position.Y - 80,
            1920.0 - position.X - 80, 1080.0 - position.Y - 80);
            // The meter's box runs from 104 px left and 100 px above the cursor to 47 px right and
            // 47 px below it.
            Groal.SecondWindow.meter.Margin = new Thickness(
            position.X - 47 - 57, position.Y - 47 - 53,
            1920.0 - position.X - 47, 1080.0 - position.Y - 47);
            Groal.SecondWindow.meter.Visibility = Visibility.Visible;
        }

    }
}
