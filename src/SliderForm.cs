/*
 * Hosts a WPF slider in a borderless, always-on-top Windows Forms window and links its value to
 * two delegates set from outside. When the form loads, it hooks the grid's Loaded event, the close
 * button's Click event and the slider's ValueChanged event. Once the grid has loaded, the form
 * takes the grid's actual size and seeds the slider from sizeGetAction, or 20.0 when that is
 * unset. From then on, each slider change is pushed to sizeSetAction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    [ComVisible(true)]
    public partial class SliderForm : Form
    {
        /// <summary>
        /// Exposed to COM and called with the slider's current value on every change. It may stay
        /// null, in which case changes go nowhere.
        /// </summary>
        [ComVisible(true)]
        public Action<double> sizeSetAction;  // PPPro制御用のコールバック先へのポインタ

        /// <summary>
        /// Read once, after the grid has loaded, to give the slider its starting value.
        /// </summary>
        [ComVisible(true)]
        public Func<double> sizeGetAction;  // PPPro参照用のコールバック先へのポインタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SliderForm()
        {
            InitializeComponent();

            
        }

        /// <summary>
        /// フォーム処理(Load)
        /// </summary>
        private void SliderForm_Load(object sender, EventArgs e)
        {
            TopMost = true;

            // CSからXAMLコントロールへのイベント処理ハンドラの登録
            sliderUserControl1.sliderMainGrid.Loaded += sliderMainGrid_Loaded;
            // The handlers are wired here rather than in the constructor. The WPF control already
            // exists after InitializeComponent.
            sliderUserControl1.closeButton.Click += closeButton_Click;
            sliderUserControl1.HeightSetSlider.ValueChanged += HeightSetSlider_ValueChanged;
        }





        /// <summary>
        /// バインド先の値変更の伝播処理
        /// </summary>
        private void HeightSetSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if(sizeSetAction != null)
            {
                // 値を挿入
                sizeSetAction(sliderUserControl1.HeightSetSlider.Value);
            }
        }

        /// <summary>
        /// 閉じるボタン処理
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// XAMLコントロール　ロード後
        /// </summary>
        private void sliderMainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Resize first, so the window matches the laid-out grid before the value is set.
            // Setting Value can raise ValueChanged, which pushes the seeded value to
            // sizeSetAction.
            forFormFit();

            if (sizeGetAction != null)
            {
                sliderUserControl1.HeightSetSlider.Value = sizeGetAction();
            }
            else
            {
                sliderUserControl1.HeightSetSlider.Value = 20.0;
            }
        }

        /// <summary>
        /// 利用コントロールの inch (96dpi)サイズに統一
        /// </summary>
        private void forFormFit()
        {
            // The Int32 casts truncate the WPF sizes, so an ActualWidth of 300.7 gives a form
            // width of 300.
            var width = ((Int32)sliderUserControl1.sliderMainGrid.ActualWidth);
            var height = ((Int32)sliderUserControl1.sliderMainGrid.ActualHeight);
            this.Width = width;
            this.Height = height;
        }
    }


    /// <summary>
    /// XAML部分
    /// </summary>
    public partial class SliderUserControl : System.Windows.Controls.UserControl 
    {
        public SliderUserControl()
        {
            // View のロード
            InitializeComponent();
        }
    }

}
