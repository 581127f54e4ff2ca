using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing.Drawing2D;


namespace InstallFSP
{
    /// <summary>
    /// 假界面
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [DefaultEvent("Load")]
    public class FlatForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Straight outline edges start this far from the corners and the title path starts this
        /// far down, matching the 20x20 boxes the corner arcs are drawn in.
        /// </summary>
        private const int edgeRadius = 10; //边框圆角的半径
        /// <summary>
        /// Added on both sides of the title height, so the title strip is 50 + 3 * 2 = 56 px tall.
        /// </summary>
        private const int padding = 3; //补偿值

        /// <summary>
        /// Key color for the bitmap background; corner pixels still in this color after drawing are
        /// left out of the window Region.
        /// </summary>
        private Color transparentColor = Color.Green; //待透明的颜色
        /// <summary>
        /// Also places the separator at y = 105 and the footer top at Height - 70.
        /// </summary>
        private int windowTitleSize = 50;//标题栏高度


        /// <summary>
        /// Set by a left press and cleared on release; moves do nothing while it is false.
        /// </summary>
        private bool mouseDown;         //鼠标按下
        /// <summary>
        /// Once a drag starts, this keeps it going even if the cursor leaves the title strip.
        /// </summary>
        private bool windowMoving;      //窗口移动

        /// <summary>
        /// Last cursor position in screen coordinates, updated on each move so every shift uses
        /// only the newest delta.
        /// </summary>
        private Point mousePosition;    //鼠标位置

        /// <summary>
        /// Stays empty until the first paint, so a press before then cannot start a drag.
        /// </summary>
        private Rectangle rectTitleArea;  //caption区域

        private Rectangle rectBody;

        /// <summary>
        /// Set from the Disposed event so title hit-testing stops once the form is gone.
        /// </summary>
        private bool isDisposing;       //是否释放

        private System.ComponentModel.Container components;

        private bool showLine = true;
        private Color titleColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
        private Font titleFont = new Font("Arial", 10.0F, FontStyle.Bold);//字体  

        Font copyrightFont = new Font("Arial", 9.0F, FontStyle.Regular);

        private Color titleBackColor = System.Drawing.Color.FromArgb(42, 96, 142);//caption背景部分

        private Color outlineColor = System.Drawing.Color.FromArgb(0x94, 0x96, 0x94);//窗体外边框颜色

        private int outlineSize = 1;//窗体分线宽度
        int copyRightType = -1;
        public FlatForm()
        {
            InitializeComponent();
            // OnPaint covers every pixel from its bitmap, so with Opaque set the skipped
            // background erase leaves no gaps and avoids flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.StandardClick, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);

            UpdateStyles();
        }

        /// <summary>
        /// With no system border there is no caption to drag, which is why the mouse overrides move
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FlatForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(304, 272);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FlatForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FlatForm_Load);
            this.Disposed += new EventHandler(OnDisposed);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// None of these setters call Invalidate, so a new value shows only on the next paint.
        /// </summary>
        public bool ShowLine
        {
            get { return showLine; }
            set { showLine = value; }
        }
        /// <summary>
        /// 标题颜色
        /// </summary>
        public Color TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; }
        }

        /// <summary>
        /// 标题字体与大小
        /// </summary>
        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        /// <summary>
        /// 标题背景色
        /// </summary>
        public Color TitleBackColor
        {
            get { return titleBackColor; }
            set { titleBackColor = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color OutlineColor
        {
            get { return outlineColor; }
            set { outlineColor = value; }
        }

        /// <summary>
        /// 添加边框厚度
        /// </summary>
        public int OutlineSize
        {
            get { return outlineSize; }
            set { outlineSize = value; }
        }


        /// <summary>
        /// 鼠标是否在标题区域.
        /// </summary>
        private bool mouseInTitleArea
        {
            // Control.MousePosition is in screen coordinates; isMousePointerInArea turns it into
            // client coordinates before testing.
            get { return isMousePointerInArea(System.Windows.Forms.Control.MousePosition, rectTitleArea); }
        }

        public void SetCopyRight(bool isEnglish)
        {
            if (isEnglish)
            {
                copyRightType = 0;
            }
            else
            {
                copyRightType = 1;
            }
            // The text is drawn only in OnPaint, so a repaint is needed for the change to show.
            Invalidate();
        }
        /// <summary>
        /// 绘图.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Fills are layered in order (title, body, separator, footer, outline), and each later
            // step paints over earlier ones.
            SolidBrush brush = null;

            //用TransparentColor全填充背景.
            Bitmap image = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            brush = new SolidBrush(transparentColor);
            // Only what no later step paints over keeps this color: the pixels outside the two top
            // arcs.
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            brush.Dispose();
            brush = null;


            //边框
            GraphicsPath rOutline, rOutline2;
            // Left corner arc box at the origin; the right one starts at Width - 21 so its arc
            // ends on the last column.
            Rectangle rC = new Rectangle(0, 0, 20, 20);
            Rectangle rCOut = new Rectangle(this.Width - 20 - 1, 0, 20, 20);
            SizeF titleSize = g.MeasureString(this.Text, TitleFont);

            //标题栏
            Size sizeTitle = new Size();
            sizeTitle.Width = this.Width;
            sizeTitle.Height = windowTitleSize + padding * 2;
            Size sizeBody = new Size();
            sizeBody.Width = this.Width;
            // With the default 304x272 client size, the title takes 56 px and the body gets 272 -
            // 56 = 216 px starting at y = 56.
            sizeBody.Height = this.Height - sizeTitle.Height;


            Rectangle rTitle = new Rectangle(0, 0, sizeTitle.Width, sizeTitle.Height);
            rectBody = new Rectangle(0, sizeTitle.Height, sizeBody.Width, sizeBody.Height);

            rOutline = new System.Drawing.Drawing2D.GraphicsPath();
            rOutline.AddArc(rC, 180, 90);
            rOutline.AddArc(rCOut, 270, 90);

            System.Drawing.Drawing2D.GraphicsPath clientPath = new System.Drawing.Drawing2D.GraphicsPath();
            // This rectangle runs from y = 10 to 66, past the title strip; the white body fill
            // later paints over the part below y = 56.
            clientPath.AddRectangle(new Rectangle(0, edgeRadius, rTitle.Width - 1, rTitle.Height));
            // Joining the two top arcs to the rectangle gives the title strip its rounded top
            // corners.
            clientPath.AddPath(rOutline, true);
            clientPath.Flatten();

            brush = new SolidBrush(titleBackColor);
            g.FillPath(brush, clientPath);
            brush.Dispose();
            brush = null;
            clientPath.Dispose();
            rOutline.Dispose();

            //标题
            brush = new SolidBrush(TitleColor);
            StringFormat sharedTitleStringFormat = new StringFormat();
            sharedTitleStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            sharedTitleStringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            sharedTitleStringFormat.Trimming = StringTrimming.None;

            //标题区域用来移动窗口，不包括右边关闭按钮区域.
            this.rectTitleArea = new Rectangle(0, 0, 0, 0);
            this.rectTitleArea.X = 8;
            // Centers the text vertically: for a 16 px tall title in the 56 px strip, (56 - 16) /
            // 2 = 20.
            this.rectTitleArea.Y = (Convert.ToInt32((rTitle.Height - titleSize.Height) / 2));
            this.rectTitleArea.Width = this.Width - 20 - padding;
            this.rectTitleArea.Height = padding + windowTitleSize;
            // For a 304 px wide form the text box is 304 - 20 - 3 - 50 = 231 px wide, starting at
            // x = 8.
            this.rectTitleArea.Width -= 50;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawString(this.Text, TitleFont, brush, rectTitleArea, sharedTitleStringFormat);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            // After the text is drawn, the same rectangle is reused as the drag hit area: full
            // width, top at 0, height 53.
            rectTitleArea.X = 0;
            rectTitleArea.Y = 0;
            rectTitleArea.Width = this.Width;
            sharedTitleStringFormat.Dispose();
            sharedTitleStringFormat = null;
            brush.Dispose();
            brush = null;

            //窗口内部
            brush = new SolidBrush(Color.White);
            g.FillRectangle(brush, rectBody);
            brush.Dispose();
            brush = null;

            //分隔线
            if (showLine)
            {
                Pen penLine;
                penLine = new Pen(Color.FromArgb(205, 205, 205), 1);
                // Light gray line at y = 105, inset by edgeRadius on both sides.
                g.DrawLine(penLine, edgeRadius, windowTitleSize + 55, this.Width - edgeRadius, windowTitleSize + 55);
                penLine.Dispose();
                penLine = null;
            }

            //底部区域
            brush = new SolidBrush(Color.FromArgb(239, 248, 247));
            // The rectangle is taller than needed, and the bitmap edge clips it, so the footer
            // fills from Height - 70 to the bottom.
            g.FillRectangle(brush, new Rectangle(0, this.Height - windowTitleSize - 20, this.Width, this.Height));
            if (copyRightType != -1)
            {
                //版权信息
                brush.Dispose();
                brush = new SolidBrush(Color.FromArgb(192, 192, 192));
                if (copyRightType == 0)
                {
                    g.DrawString("Copyright © Northwind Corporation  2019.  All rights reserved.", copyrightFont, brush, 35, this.Height - windowTitleSize + 5);
                }
                else
                {
                    g.DrawString("版权所有 © 北风集团 2019. 保留一切权利", copyrightFont, brush, 35, this.Height - windowTitleSize + 5);
                }
            }
            brush.Dispose();

                // The outline is drawn last so no fill covers it.
                Pen outlinePen = new Pen(OutlineColor, OutlineSize);


            g.DrawArc(outlinePen, rC, 180, 90);
            g.DrawArc(outlinePen, rCOut, 270, 90);
            // Top edge joins the two arcs; the side lines run from y = 10 to the bottom, and the
            // bottom line is on the last row.
            g.DrawLine(outlinePen, edgeRadius, 0, this.Width - edgeRadius, 0);

            g.DrawLine(outlinePen, 0, edgeRadius, 0, this.Height);
            g.DrawLine(outlinePen, this.Width - 1, edgeRadius, this.Width - 1, this.Height);
            g.DrawLine(outlinePen, 0, this.Height - 1, this.Width, this.Height - 1);
            outlinePen.Dispose();
            outlinePen = null;

            //设置透明区域
            if (this.Region != null)
            {
                this.Region.Dispose();
                this.Region = null;
            }
            rOutline2 = new System.Drawing.Drawing2D.GraphicsPath();
            // Scans the top half of the left corner box (x 0..19, y 0..9) and keeps each pixel
            // that is not the key color as a 1x1 square.
            for (int x = rC.X; x < rC.Width; x++)
            {
                for (int y = rC.Y; y < rC.Height / 2; y++)
                {
                    if (!isSameColor(image.GetPixel(x, y), transparentColor))
                    {
                        rOutline2.AddRectangle(new Rectangle(x, y, 1, 1));
                    }
                }
            }
            // Same scan for the right box, over columns Width - 20 to Width - 1.
            for (int x = rCOut.X + 1; x < rCOut.X + rCOut.Width + 1; x++)
            {
                for (int y = rCOut.Y; y < rCOut.Y + rCOut.Height / 2; y++)
                {
                    if (!isSameColor(image.GetPixel(x, y), transparentColor))
                    {
                        rOutline2.AddRectangle(new Rectangle(x, y, 1, 1));
                    }
                }
            }
            // Fills the gap between the two boxes in the top 10 rows; for width 304 it spans x 20
            // to 284.
            rOutline2.AddRectangle(new Rectangle(rC.Width, 0, this.Width - edgeRadius * 2 - 20, rC.Height / 2));
            // Everything from y = 10 down is kept whole; only the top corners are shaped.
            rOutline2.AddRectangle(new Rectangle(0, rC.Height / 2, this.Width, this.Height));

            // Windows neither shows nor sends mouse input to pixels outside this Region, so the
            // cut corners look and act transparent.
            this.Region = new System.Drawing.Region(rOutline2);
            rOutline2.Dispose();

            //最后重绘到窗口上.
            e.Graphics.DrawImageUnscaled(image, 0, 0, this.Width, this.Height);
            g.Dispose();
            g = null;
            image.Dispose();
            image = null;
        }

        /// <summary>
        /// 标记已释放.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisposed(object sender, System.EventArgs e)
        {
            this.isDisposing = true;
        }

        #region "事件.

        /// <summary>
        /// 鼠标按下事件.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = true;
                // Screen coordinates are stored because the form itself moves during the drag.
                this.mousePosition = Control.MousePosition;
            }
        }

        /// <summary>
        /// 鼠标松开事件.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = false;
                // Release ends any drag, so the next press must start again inside the title
                // strip.
                this.windowMoving = false;
            }
        }

        /// <summary>
        /// 鼠标移动事件.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point cursorPosition = System.Windows.Forms.Control.MousePosition;

            if (this.mouseDown)
            {
                if (mouseInTitleArea || this.windowMoving)
                {
                    //窗口容许范围移动，即左移出窗口，然后重新移入窗口能拖动窗口.
                    int x = cursorPosition.X - this.mousePosition.X + this.Location.X;
                    int y = cursorPosition.Y - this.mousePosition.Y + this.Location.Y;
                    Location = new System.Drawing.Point(x, y);
                    this.mousePosition = cursorPosition;
                    this.windowMoving = true;
                }
            }
        }

        #endregion

        #region 共用函数

        /// <summary>
        /// 鼠标是否在指定区域.
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <param name="area"></param>
        /// <returns></returns>
        private bool isMousePointerInArea(System.Drawing.Point mousePosition, System.Drawing.Rectangle area)
        {
            // Short-circuit: once the form is disposed, PointToClient is not called and the test
            // is false.
            return (!this.isDisposing) && area.Contains(PointToClient(mousePosition));
        }

        /// <summary>
        /// Compares the four ARGB channels only; Color.Equals would also compare known-color names,
        /// so Color.Green would not equal the unnamed Color that GetPixel returns.
        /// </summary>
        private static bool isSameColor(System.Drawing.Color color1, System.Drawing.Color color2)
        {
            if (color1.A != color2.A)
            {
                return false;
            }
            if (color1.B != color2.B)
            {
                return false;
            }

            if (color1.G != color2.G)
            {
                return false;
            }
            if (color1.R != color2.R)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Attached to Load in InitializeComponent; it has no body, so loading adds no work.
        /// </summary>
        private void FlatForm_Load(object sender, EventArgs e)
        {
             
        }


    }
}
