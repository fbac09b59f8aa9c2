/*
 * Runs a full-screen map display. A radar animation starts at construction. Pressing and dragging
 * on the map moves a magnifier view, and when the scaled cursor lands in one of six fixed boxes it
 * selects a target; clicking one of six target icons selects a target directly. A selection starts
 * blinkTimer, which flashes the target and pulses its icon, and typingTimer, which reveals the
 * matching narration one character per tick while an audio file plays and pictures named in the
 * text appear. Fields such as selectedImage, currentText, currentSound and charIndex carry a
 * selection from the handler that starts it to both timers, and a non-blank title marks a
 * narration still running. Groal.SecondWindow holds a second window whose image and meter follow
 * the mouse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using RadarControl;

namespace WpfApplication1
{
    public partial class MainWindow : Window
    {
        // 导入Windows API用于鼠标控制
        [DllImport("user32.dll")]
        public static extern void ShowCursor(int status);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out POINT pt);

        [DllImport("user32")]
        private static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        /// <summary>
        /// Two overloads of the Win32 call: the IntPtr one takes a pointer (a null pointer lifts
        /// any clip), and the RECT one confines the cursor to that rectangle.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ClipCursor(IntPtr lpRect);

        [DllImport("user32.dll")]
        private static extern bool ClipCursor(ref RECT rect);

        //- 鼠标位置相关变量 -
        private RECT mouseRect;
        /// <summary>
        /// Measured relative to image_Copy6. It is updated on every map move, pressed or not, so
        /// LocateTarget always reads the latest position.
        /// </summary>
        private Point mousePosition = new Point(0.0, 0.0);   // 鼠标在地图上的位置

        //- 计时器相关变量 -        
        private DispatcherTimer blinkTimer = new DispatcherTimer();    //计时器（选中目标闪烁）
        /// <summary>
        /// At 0.2 s per tick the narration appears at five characters per second.
        /// </summary>
        private DispatcherTimer typingTimer = new DispatcherTimer();   //计时器（文本逐字显示）
        private DispatcherTimer radarTimer = new DispatcherTimer();    //计时器（雷达动画）

        //- 选中目标相关 -
        private int count = 0;                  // 闪烁次数
        /// <summary>
        /// Set together with selectedIcon by each selection. Blink_Tick does nothing but count
        /// while this is null.
        /// </summary>
        private Image selectedImage = null;     // 当前选中的目标图片
        /// <summary>
        /// The icon's RenderTransform must be a TransformGroup whose second child is a
        /// ScaleTransform, because Blink_Tick casts Children[1] without checking.
        /// </summary>
        private Image selectedIcon = null;      // 当前选中的目标图标

        //- 声音、文本与图片相关 -
        private string soundPath = "";          // 声音文件目录
        private string rootPath = "";           // 图片文件目录
        /// <summary>
        /// Reassigned by several methods, so which sound Map_MouseDown loops depends on the last
        /// method that loaded one. Most paths reload the drag sound.
        /// </summary>
        private SoundPlayer player = null;      // 声音播放器
        /// <summary>
        /// Set by a map press and cleared by a release and by every typing tick, so a narration in
        /// progress stops the drag from locating targets.
        /// </summary>
        private bool isMouseDown = false;       // 鼠标按下状态标志
        private double angle = 0.0;             // 雷达旋转角度累计值
        private Random random = new Random();   // 随机数对象
        /// <summary>
        /// Narration texts, one per target. LocateTarget and the icon handlers copy one of them
        /// into currentText.
        /// </summary>
        private string text8 = StringTable.StringLookup.CO8IeqmSDG(372);
        private string text7 = StringTable.StringLookup.CO8IeqmSDG(742);
        private string text9 = StringTable.StringLookup.CO8IeqmSDG(1248);
        private string text10 = StringTable.StringLookup.CO8IeqmSDG(1712);
        private string text12 = StringTable.StringLookup.CO8IeqmSDG(2182);
        private string text11 = StringTable.StringLookup.CO8IeqmSDG(2496);
        /// <summary>
        /// Tick counter for typingTimer: 0 when idle, 1 on the first tick, and it keeps counting
        /// past the text length while the finished text is held.
        /// </summary>
        private int charIndex = 0;              // 已显示的字符数
        private string currentText = "";       // 当前显示的文本
        private string currentSound = "";      // 当前解说的声音文件名
        /// <summary>
        /// Created here but only shown in Window_Loaded.
        /// </summary>
        private Window1 window1 = new Window1();
        private MediaPlayer mediaPlayer = new MediaPlayer();   // 媒体播放器
        /// <summary>
        /// Full paths returned for the picture directory. pictureNames holds the matching trimmed
        /// names in the same order.
        /// </summary>
        private string[] files = null;                          // 图片文件数组
        private List<string> pictureNames = new List<string>(); // 图片名称列表
        /// <summary>
        /// Characters revealed since the last picture match. It is cleared on a match, so a name
        /// already matched is not matched again from the same characters.
        /// </summary>
        private string typedBuffer = "";                        // 已显示文本的缓冲

        /// <summary>
        /// Only the constructor wires the timers, so their handlers run from the first Start
        /// without further setup.
        /// </summary>
        public MainWindow()
        {
            // 1. 初始化组件
            this.InitializeComponent();
            // The window stays invisible until Window_Loaded sets Opacity to 1.
            this.Opacity = 0.0;

            // 2. 配置计时器
            this.blinkTimer.Tick += new EventHandler(this.Blink_Tick);
            // Blink_Tick stops after its third tick, so a flash sequence lasts three seconds.
            this.blinkTimer.Interval = TimeSpan.FromSeconds(1.0);
            this.typingTimer.Tick += new EventHandler(this.Typing_Tick);
            this.typingTimer.Interval = TimeSpan.FromSeconds(0.2);
            this.radarTimer.Tick += new EventHandler(this.Radar_Tick);
            // Runs for the life of the window, independent of any selection.
            this.radarTimer.Interval = TimeSpan.FromSeconds(0.7);

            // 3. 设置声音和图片目录
            this.soundPath = Path.GetFullPath(StringTable.StringLookup.CO8IeqmSDG(2886));
            // The full path has every occurrence of one substring replaced. File names are later
            // appended to soundPath by plain concatenation, so any separator must already be in
            // the result.
            this.soundPath = this.soundPath.Replace(StringTable.StringLookup.CO8IeqmSDG(2902), StringTable.StringLookup.CO8IeqmSDG(2908));
            this.rootPath = Path.GetFullPath(StringTable.StringLookup.CO8IeqmSDG(2914));
            // Built from the same table string that LoadPictureNames reads, so ShowPicture can
            // rebuild a file's path from its listed name.
            this.rootPath = this.rootPath.Replace(StringTable.StringLookup.CO8IeqmSDG(2902), StringTable.StringLookup.CO8IeqmSDG(2908));

            // 4. 创建声音播放器
            this.player = new SoundPlayer(this.soundPath + StringTable.StringLookup.CO8IeqmSDG(2932));
            // Nothing is playing yet. The player is only loaded here so a later map press can loop
            // it.
            this.player.Stop();

            //- 初始隐藏文本显示区域 -
            this.txtview.Visibility = Visibility.Hidden;
            // The text area stays hidden until a target is selected, and the reset at the end of
            // Typing_Tick hides it again.
            this.hh.Visibility = Visibility.Hidden;

            // 5. 开启雷达动画
            this.radarTimer.Start();

            // 6. 显示第二个窗口
            Groal.SecondWindow = new Window2();
            // Stored in the static Groal.SecondWindow so the mouse handlers here can move its
            // image and meter.
            Groal.SecondWindow.Show();

            // Idle image for image_Copy5. A selection swaps it, and the reset at the end of
            // Typing_Tick restores this source and opacity 0.9.
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(2948), UriKind.Relative));

            // 7. 读取图片名称列表
            this.LoadPictureNames();
        }

        //- 读取图片目录中的文件名（去掉扩展名） -
        private void LoadPictureNames()
        {
            // Rebuilds the same path as rootPath in the constructor.
            string value = Path.GetFullPath(StringTable.StringLookup.CO8IeqmSDG(2914));
            value = value.Replace(StringTable.StringLookup.CO8IeqmSDG(2902), StringTable.StringLookup.CO8IeqmSDG(2908));
            // The directory must exist: GetFiles throws otherwise, and the constructor calling
            // this does not catch it.
            this.files = Directory.GetFiles(value);
            for (int i = 0; i < this.files.Length; i++)
            {
                string item = this.files[i];
                // Keeps the text after the last backslash, then removes the extension string.
                // Replace removes every occurrence of it, not only a trailing one.
                this.pictureNames.Add(item.Substring(item.LastIndexOf('\\') + 1).Replace(StringTable.StringLookup.CO8IeqmSDG(2984), ""));
            }
        }

        //- 显示与文本匹配的图片 -
        private void ShowPicture(string name)
        {
            // Adds back the extension that LoadPictureNames stripped and loads the result as an
            // absolute URI from rootPath.
            this.txtplay.Source = new BitmapImage(new Uri(this.rootPath + name + StringTable.StringLookup.CO8IeqmSDG(2984), UriKind.Absolute));
            this.txtplay.Opacity = 0.7;
        }

        //- 雷达动画：随机切换图片并旋转扫描线 -
        private void Radar_Tick(object sender, EventArgs e)
        {
            // Next(100) gives 0 to 99, and since 100 is a multiple of 5, each index 0 to 4 comes
            // from exactly 20 values and is equally likely.
            int index = this.random.Next(100) % 5;
            // The same index picks the image for 左图 here and for 下图 below, so the two panels
            // always change as a matched pair.
            if (index == 1)
            {
                this.左图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(2996), UriKind.Relative));
            }
            if (index == 2)
            {
                this.左图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3030), UriKind.Relative));
            }
            if (index == 3)
            {
                this.左图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3064), UriKind.Relative));
            }
            if (index == 4)
            {
                this.左图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3098), UriKind.Relative));
            }
            if (index == 0)
            {
                this.左图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3132), UriKind.Relative));
            }
            if (index == 1)
            {
                this.下图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3166), UriKind.Relative));
            }
            if (index == 2)
            {
                this.下图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3200), UriKind.Relative));
            }
            if (index == 3)
            {
                this.下图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3234), UriKind.Relative));
            }
            if (index == 4)
            {
                this.下图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3268), UriKind.Relative));
            }
            if (index == 0)
            {
                this.下图.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3302), UriKind.Relative));
            }

            //- 更新旋转角度 -
            this.angle += 30.0;
            // With 30-degree steps the angle runs 300, 330, 360, then 390 is caught and reset to
            // 0. 360 and 0 draw the same orientation on two ticks in a row.
            if (this.angle > 360.0)
            {
                this.angle = 0.0;
            }
            // Rotates about the centre of 上图 using its Width and Height properties, so the element
            // needs explicit sizes for the centre to be a number.
            this.上图.RenderTransform = new RotateTransform(this.angle, this.上图.Width / 2.0, this.上图.Height / 2.0);
        }

        //- 选中目标闪烁 -
        private void Blink_Tick(object sender, EventArgs e)
        {
            // The count advances before the null check, so ticks with no selection still count.
            this.count++;
            if (this.selectedImage == null)
            {
                return;
            }
            this.selectedImage.Opacity = 1.0;
            // Each tick loads and plays a short sound and restores full opacity.
            this.player = new SoundPlayer(this.soundPath + StringTable.StringLookup.CO8IeqmSDG(3336));
            this.player.Play();

            // Odd counts show the highlight image and shrink the icon to 0.8 around (100, 80).
            // Even counts show the plain image and restore scale 1.0.
            if (this.count % 2 == 1)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3352), UriKind.Relative));
                TransformGroup group = this.selectedIcon.RenderTransform as TransformGroup;
                // The clone is edited and then assigned in place of the original group, so the
                // scale change is made on a copy, not on the group the icon already holds.
                TransformGroup copy = group.CloneCurrentValue();
                if (copy != null)
                {
                    ScaleTransform scale = copy.Children[1] as ScaleTransform;
                    scale.CenterX = 100.0;
                    scale.CenterY = 80.0;
                    scale.ScaleX = 0.8;
                    scale.ScaleY = 0.8;
                    this.selectedIcon.RenderTransform = copy;
                }
            }
            else
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                TransformGroup group = this.selectedIcon.RenderTransform as TransformGroup;
                TransformGroup copy = group.CloneCurrentValue();
                if (copy != null)
                {
                    ScaleTransform scale = copy.Children[1] as ScaleTransform;
                    scale.CenterX = 100.0;
                    scale.CenterY = 80.0;
                    scale.ScaleX = 1.0;
                    scale.ScaleY = 1.0;
                    this.selectedIcon.RenderTransform = copy;
                }
            }

            //- 闪烁结束后恢复 -
            if (this.count >= 3)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
                this.blinkTimer.Stop();
                // The count is reset only here, so a new selection made during a flash continues
                // from the current count.
                this.count = 0;
                this.player = new SoundPlayer(this.soundPath + StringTable.StringLookup.CO8IeqmSDG(3428));
                this.player.PlayLooping();
                TransformGroup group = this.selectedIcon.RenderTransform as TransformGroup;
                TransformGroup copy = group.CloneCurrentValue();
                if (copy != null)
                {
                    ScaleTransform scale = copy.Children[1] as ScaleTransform;
                    scale.CenterX = 100.0;
                    scale.CenterY = 80.0;
                    scale.ScaleX = 1.0;
                    scale.ScaleY = 1.0;
                    this.selectedIcon.RenderTransform = copy;
                }
            }
        }

        //- 文本逐字显示，同时播放解说 -
        private void Typing_Tick(object sender, EventArgs e)
        {
            // Clearing the flag on every tick ends any drag in progress, so LocateTarget is not
            // called again until a new press.
            this.isMouseDown = false;
            // Incremented before any use, so the first tick after Start sees 1 and opens the
            // audio.
            this.charIndex++;
            if (this.currentText.Length > 0)
            {
                if (this.charIndex == 1)
                {
                    // The file name is currentSound plus a fixed extension, appended directly to
                    // soundPath.
                    this.mediaPlayer.Open(new Uri(this.soundPath + this.currentSound + StringTable.StringLookup.CO8IeqmSDG(3444)));
                    this.mediaPlayer.Volume = 1000.0;
                    this.mediaPlayer.Play();
                }
                this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
                this.image_Copy5.Opacity = 0.2;
                // progress runs from 1/Length up to 1, and past 1 while the finished text is held.
                // This fades dtzs out as the text appears. With a 40-character text, tick 10 gives
                // an opacity of 1 - 10/40 = 0.75.
                float progress = (float)this.charIndex / this.currentText.Length;
                this.dtzs.Opacity = 1f - progress;
                this.dtzs2.Opacity = 1.0;
                // Only while characters remain. During the hold ticks the full text set at the end
                // stays on screen.
                if (this.charIndex <= this.currentText.Length)
                {
                    // Shows the revealed prefix with a fixed suffix string. The suffix is dropped
                    // once the text is complete.
                    this.hh.Text = this.currentText.Substring(0, this.charIndex) + StringTable.StringLookup.CO8IeqmSDG(3494);
                    try
                    {
                        //- 文本中出现图片名称时显示该图片 -
                        this.typedBuffer += this.currentText.Substring(this.charIndex - 1, 1);
                        // Names are tried in file-listing order, and the first one found anywhere
                        // in the buffer wins. Any exception here, including one from ShowPicture,
                        // is discarded and typing carries on.
                        for (int i = 0; i < this.pictureNames.Count; i++)
                        {
                            if (this.typedBuffer.IndexOf(this.pictureNames[i]) >= 0)
                            {
                                this.ShowPicture(this.pictureNames[i]);
                                this.typedBuffer = "";
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //- 文本显示完毕后复位 -
            if (this.charIndex == this.currentText.Length + 1)
            {
                // An empty currentText reaches this block on the very first tick, because
                // 1 == 0 + 1, so nothing is typed or narrated.
                this.player.Stop();
                // The complete text without the typing suffix.
                this.hh.Text = this.currentText;
            }
            // The finished text is held for 15 more ticks (3 s) while the window stays live and
            // each tick still clears the press flag; then everything resets.
            if (this.charIndex > this.currentText.Length + 15)
            {
                // Everything a selection turned on is turned off here, leaving the window ready
                // for the next selection.
                this.typingTimer.Stop();
                this.dtzs.Visibility = Visibility.Hidden;
                this.dtzs2.Opacity = 0.0;
                this.txtview.Visibility = Visibility.Hidden;
                this.hh.Visibility = Visibility.Hidden;
                this.hh.Text = "";
                Groal.SecondWindow.meter.Visibility = Visibility.Hidden;
                // An empty title re-enables the icon click handlers.
                this.title.Content = "";
                // Reloads the drag sound so the next map press loops it.
                this.player = new SoundPlayer(this.soundPath + StringTable.StringLookup.CO8IeqmSDG(2932));
                // Back to 0 so the next Start begins again at tick 1.
                this.charIndex = 0;
                this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(2948), UriKind.Relative));
                this.image_Copy5.Opacity = 0.9;
                this.typedBuffer = "";
                this.txtplay.Opacity = 0.0;
            }
        }

        //- 窗口载入后显示播放窗口并隐藏光标 -
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows window1, passes 0 to ShowCursor to lower the cursor display count, which hides
            // the cursor, and reveals this window.
            this.window1.Show();
            ShowCursor(0);
            this.Opacity = 1.0;
        }

        //- 第二个窗口中的图片跟随鼠标移动 -
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(this);
            // The margins assume a 1920x1080 window and center a 160x160 box on the cursor. At
            // (960, 540) the margins are (880, 460, 880, 460). The meter box is 151 wide and 147
            // high, with its top left corner at (x - 104, y - 100).
            Groal.SecondWindow.image.Margin = new Thickness(position.X - 80.0, position.Y - 80.0, 1920.0 - position.X - 80.0, 1080.0 - position.Y - 80.0);
            Groal.SecondWindow.meter.Margin = new Thickness(position.X - 47.0 - 57.0, position.Y - 47.0 - 53.0, 1920.0 - position.X - 47.0, 1080.0 - position.Y - 47.0);
        }

        //- 根据鼠标在地图上的位置定位目标并移动放大镜 -
        private void LocateTarget()
        {
            // Reloads the drag sound without stopping the current player.
            this.player = new SoundPlayer(this.soundPath + StringTable.StringLookup.CO8IeqmSDG(2932));
            // Scales the map position into magnifier coordinates and shifts it by (300, 250). For
            // example, if fdjview is three times as wide as image_Copy6, a cursor at x = 200 gives
            // 600 - 300 = 300, which is inside the first box.
            double scaleX = this.fdjview.Width / this.image_Copy6.Width;
            double scaleY = this.fdjview.Height / this.image_Copy6.Height;
            double x = this.mousePosition.X * scaleX - 300.0;
            double y = this.mousePosition.Y * scaleY - 250.0;
            // Shows the computed offsets on screen with a separator between them.
            this.label.Content = x.ToString() + StringTable.StringLookup.CO8IeqmSDG(3500) + y.ToString();
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            this.BigBox.Visibility = Visibility.Visible;

            // The six boxes are tested in sequence, not with else-if. They do not overlap, so at
            // most one block runs per call. Unlike the icon handlers, none of them checks the
            // title.
            if (x > 290.0 && x < 310.0 && y > -120.0 && y < -90.0)
            {
                // This box matches the image_Copy7 click handler: same sound, images, text and
                // title.
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3508);
                // Returns the previous target to its plain image at opacity 0.5 before switching.
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image_Copy2;
                this.selectedIcon = this.image_Copy7;
                // Start on a timer that is already running keeps it running. charIndex is not
                // reset here either.
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3516), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3554), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text7;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3604);
            }

            // This box matches the image_Copy9 click handler.
            if (x > 380.0 && x < 395.0 && y > 290.0 && y < 310.0)
            {
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3626);
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image_Copy3;
                this.selectedIcon = this.image_Copy9;
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3634), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3672), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text9;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3722);
            }

            // This box has two x ranges sharing one y band, and it matches the image_Copy10 click
            // handler.
            if (((x > 400.0 && x < 415.0) || (x > 160.0 && x < 175.0)) && y > 590.0 && y < 610.0)
            {
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3750);
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image_Copy4;
                this.selectedIcon = this.image_Copy10;
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3756), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3792), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text10;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3840);
            }

            // This box matches the image_Copy8 click handler.
            if (x > 190.0 && x < 210.0 && y > 290.0 && y < 310.0)
            {
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3862);
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image;
                this.selectedIcon = this.image_Copy8;
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3868), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3904), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text8;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3952);
            }

            // This box matches the image_Copy12 click handler.
            if (x > 290.0 && x < 310.0 && y > 370.0 && y < 380.0)
            {
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3978);
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image_Copy;
                this.selectedIcon = this.image_Copy12;
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3984), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4020), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text12;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(4068);
            }

            // A much wider box than the others. It matches the image_Copy11 click handler.
            if (x > 160.0 && x < 450.0 && y > 1000.0 && y < 1150.0)
            {
                this.currentSound = StringTable.StringLookup.CO8IeqmSDG(4092);
                if (this.selectedImage != null)
                {
                    this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                    this.selectedImage.Opacity = 0.5;
                }
                this.selectedImage = this.image_Copy1;
                this.selectedIcon = this.image_Copy11;
                this.blinkTimer.Start();
                this.BigBox.Visibility = Visibility.Hidden;
                this.dtzs.Visibility = Visibility.Visible;
                this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4100), UriKind.Relative));
                this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4138), UriKind.Relative));
                this.txtview.Visibility = Visibility.Visible;
                this.currentText = this.text11;
                this.hh.Visibility = Visibility.Visible;
                this.image_Copy5.Opacity = 0.2;
                this.typingTimer.Start();
                this.title.Content = StringTable.StringLookup.CO8IeqmSDG(4188);
            }

            //- 移动放大镜画面 -
            this.fdjview.SetValue(Canvas.LeftProperty, -x);
            this.fdjview.SetValue(Canvas.TopProperty, -y);
        }

        //- 按住鼠标在地图上移动时定位目标 -
        private void Map_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is stored on every move, but targets are located only during a press.
            this.mousePosition = e.GetPosition(this.image_Copy6);
            if (this.isMouseDown)
            {
                this.LocateTarget();
            }
        }

        private void Map_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Loops whatever sound the player currently holds, which is normally the drag sound.
            this.player.PlayLooping();
            this.isMouseDown = true;
            Groal.SecondWindow.meter.Visibility = Visibility.Visible;
        }

        private void Map_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same release steps as Window_MouseUp.
            this.player.Stop();
            this.isMouseDown = false;
            Groal.SecondWindow.meter.Visibility = Visibility.Hidden;
        }

        //- 点击图标直接选中目标（正在显示时不响应） -
        private void image_Copy8_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A non-blank title means a narration is still running, and only the reset at the end
            // of Typing_Tick clears it, so clicks are ignored until then.
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            // Same sound, images, text and title as the map box at x 190–210, y 290–310.
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3862);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image;
            this.selectedIcon = this.image_Copy8;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3868), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3904), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text8;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3952);
        }

        /// <summary>
        /// Selects the target for the map box at x 290–310, y -120 to -90. It is ignored while a
        /// narration runs.
        /// </summary>
        private void image_Copy7_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3508);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image_Copy2;
            this.selectedIcon = this.image_Copy7;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3516), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3554), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text7;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3604);
        }

        /// <summary>
        /// Selects the target for the map box at x 290–310, y 370–380. It is ignored while a
        /// narration runs.
        /// </summary>
        private void image_Copy12_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3978);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image_Copy;
            this.selectedIcon = this.image_Copy12;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3984), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4020), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text12;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(4068);
        }

        /// <summary>
        /// Selects the target for the map box at x 380–395, y 290–310. It is ignored while a
        /// narration runs.
        /// </summary>
        private void image_Copy9_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3626);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image_Copy3;
            this.selectedIcon = this.image_Copy9;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3634), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3672), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text9;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3722);
        }

        /// <summary>
        /// Selects the target for the wide map box at x 160–450, y 1000–1150. It is ignored while a
        /// narration runs.
        /// </summary>
        private void image_Copy11_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(4092);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image_Copy1;
            this.selectedIcon = this.image_Copy11;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4100), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(4138), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text11;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(4188);
        }

        /// <summary>
        /// Selects the target for the two-range map box in the y band 590–610. It is ignored while
        /// a narration runs.
        /// </summary>
        private void image_Copy10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.title.Content.ToString().Trim() != "")
            {
                return;
            }
            this.currentSound = StringTable.StringLookup.CO8IeqmSDG(3750);
            this.image_Copy5.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3456), UriKind.Relative));
            this.image_Copy5.Opacity = 0.2;
            if (this.selectedImage != null)
            {
                this.selectedImage.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3392), UriKind.Relative));
                this.selectedImage.Opacity = 0.5;
            }
            this.selectedImage = this.image_Copy4;
            this.selectedIcon = this.image_Copy10;
            this.blinkTimer.Start();
            this.BigBox.Visibility = Visibility.Hidden;
            this.dtzs.Visibility = Visibility.Visible;
            this.dtzs.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3756), UriKind.Relative));
            this.dtzs2.Source = new BitmapImage(new Uri(StringTable.StringLookup.CO8IeqmSDG(3792), UriKind.Relative));
            this.txtview.Visibility = Visibility.Visible;
            this.currentText = this.text10;
            this.hh.Visibility = Visibility.Visible;
            this.image_Copy5.Opacity = 0.2;
            this.typingTimer.Start();
            this.title.Content = StringTable.StringLookup.CO8IeqmSDG(3840);
        }

        //- 关闭窗口时退出程序 -
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing this window ends the whole application, including window1 and the second
            // window.
            Application.Current.Shutdown();
        }

        private void image1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover highlight for the exit image. Leaving returns it to half opacity.
            this.image1.Opacity = 1.0;
        }

        private void image1_MouseLeave(object sender, MouseEventArgs e)
        {
            this.image1.Opacity = 0.5;
        }

        //- 点击退出按钮 -
        private void image1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the exit image shuts down the application at once.
            Application.Current.Shutdown();
        }

        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Catches a release anywhere in the window, so a drag that leaves the map still stops
            // its sound and hides the meter.
            this.player.Stop();
            this.isMouseDown = false;
            Groal.SecondWindow.meter.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Two ints in declaration order, the layout GetCursorPos fills.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }

        /// <summary>
        /// Four ints in the Left, Top, Right, Bottom order that the RECT overload of ClipCursor
        /// passes by reference.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }
        }
    }
}
