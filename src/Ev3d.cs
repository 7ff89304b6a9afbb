/*
 * Reads a text file of 3D records split into pages, turns the current page's vertex records into
 * line segments, projects them orthographically onto the picture box and draws them with text
 * labels and an axis marker. The constructor runs GetArgs, then ReadIni only when no view option
 * was given, then ReadEv3, MakeLineData and Projection, and paint only draws what Projection
 * stored. Data and nData hold every page, while Line and NLine hold only the current page. Theta,
 * Phi, Gfctr, Xoffset and Yoffset are shared by every view handler. MakeLineData must run before
 * Projection after each page change, and Projection must run before each repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ev3d {
    public partial class Ev3d : Form 
    {
        /// <summary>
        /// Multiplier from degrees to radians, used by Projection and AxisXYZ.
        /// </summary>
        const double Deg2Rad = Math.PI / 180.0;

        /// <summary>
        /// Set by any -w, -h, -theta or -phi option. When set, the ini file is neither read nor
        /// written and the saved window position is not applied. "--help" and a filename do not set
        /// it.
        /// </summary>
        bool bArgs;

        /// <summary>
        /// Fallback sizes used when a width or height from the arguments or the ini file is missing
        /// or not positive.
        /// </summary>
        readonly int Width_win_0 = 600;
        readonly int Height_win_0 = 600;

        /// <summary>
        /// Relative to the working directory unless replaced by a non-option argument.
        /// </summary>
        string fnEv3d = "ev.ev3";

        /// <summary>
        /// iPage is zero-based. nPage stays 0 when the file has no "-1" line or cannot be parsed,
        /// and that makes paint, MakeLineData and Projection return at once.
        /// </summary>
        int iPage;
        int nPage;

        /// <summary>
        /// nData[p] is the number of records on page p and Data[p] holds them. nData is sized by
        /// the count of "-1" lines, so it can be longer than nPage.
        /// </summary>
        int[] nData;
        ev3d_t[][] Data;

        /// <summary>
        /// Window position from the ini file, applied only when bArgs is false.
        /// </summary>
        int Left_win, Top_win;
        int Width_win, Height_win;

        /// <summary>
        /// Segments of the current page only. MakeLineData fills pos and rgb, and Projection fills
        /// the pixel ends xp and yp.
        /// </summary>
        int NLine;
        ev3dLine_t[] Line;

        /// <summary>
        /// Theta is measured from +Z and Phi around it, both in degrees. Gfctr multiplies the
        /// fitted scale, and the offsets shift the picture in pixels, with a positive Yoffset
        /// moving it up.
        /// </summary>
        double Theta = 60.0, Phi = 30.0;
        double Gfctr = 1.0;
        double Xoffset, Yoffset;
        /// <summary>
        /// Last mouse position, used so each move event applies only the delta since the previous
        /// one.
        /// </summary>
        int Xold, Yold;
        bool MouseDrag;

        /// <summary>
        /// Arguments are parsed first, because bArgs decides whether the ini file is read.
        /// </summary>
        public Ev3d(string[] args)
        {
            InitializeComponent();

            Width_win  = Width_win_0;
            Height_win = Height_win_0;
            GetArgs(args);

            if (!bArgs) ReadIni();
            // With the file missing the constructor returns with nPage 0, and the form still
            // opens, empty.
            if (!File.Exists(fnEv3d)) {
                MessageBox.Show("File " + fnEv3d + " not found."
                        , Application.ProductName
                        , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
 
            //初期設定
            if (!bArgs) {
                StartPosition = FormStartPosition.Manual;
                this.Left     = Left_win;
                this.Top      = Top_win;
            }
            // The strip heights are added so the picture area itself gets Height_win. Setting
            // ClientSize fires ev3d_Resize, whose Projection call returns early here because nPage
            // is still 0.
            ClientSize = new Size(Width_win, Height_win 
                                            + toolStrip.Height + statusStrip.Height);
            ReadEv3();
            // Nothing could be parsed, so there is nothing to project.
            if (nPage == 0) return;

            iPage = 0;
            SetPageButtonStatus();

            MakeLineData();
            Projection();

            picEv.Invalidate();
        }

        /// <summary>
        /// Each value option consumes the next argument. A value option given as the last argument
        /// falls through to the final branch and becomes the filename. Example: "-w 800 a.ev3" sets
        /// Width_win 800, sets bArgs and sets fnEv3d to "a.ev3".
        /// </summary>
        void GetArgs(string[] args)
        {
            int i;
            for (i = 0; i < args.Length; i++) {
                //window size
                if (i < args.Length - 1 && args[i] == "-w") 
                {
                    int width;
                    // A failed parse leaves 0, which the next line turns into the default width.
                    int.TryParse(args[i + 1], out width);
                    if (width <= 0) width = Width_win_0;

                    Width_win = width;
                    bArgs = true;

                    i++;
                }
                else if (i < args.Length - 1 && args[i] == "-h") 
                {
                    int height;
                    int.TryParse(args[i + 1], out height);
                    if (height <= 0) height = Height_win_0;

                    Height_win = height;
                    bArgs = true;

                    i++;
                }
                //angle
                else if (i < args.Length - 1 && args[i] == "-theta") 
                {
                    double theta;
                    // Parsed with the current culture. A failed parse sets Theta to 0.
                    double.TryParse(args[i + 1], out theta);

                    Theta = theta;
                    bArgs = true;

                    i++;
                }
                else if (i < args.Length - 1 && args[i] == "-phi") 
                {
                    double phi;
                    double.TryParse(args[i + 1], out phi);

                    Phi = phi;
                    bArgs = true;

                    i++;
                }
                //help
                else if (args[i] == "--help")
                {
                    // Parsing continues after the usage box, so the program still starts.
                    MessageBox.Show("usage : ev3d.exe [-w <width>] [-h <height>] "
                                            + "[-theta <theta>] [-phi <phi>] [--help] [<filename>=ev.ev3]"
                                            ,Application.ProductName);
                }
                
                //ev3
                else {
                    fnEv3d = args[i];
                }
            }
        }

        private void Ev3d_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restoring from minimized first means WriteIni records Left and Top of the normal
            // window, not the position Windows gives a minimized one.
            if (!bArgs) {
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                WriteIni();
            }
        }

        /// <summary>
        /// Each nonblank line starts with an integer code. "-1" opens a page. "-3" and "-4" consume
        /// the following line as text. A positive n reads "n index x1 y1 z1 … xn yn zn r g b".
        /// Three passes run in order: count page markers, count records per page, then allocate and
        /// fill.
        /// </summary>
        void ReadEv3()
        {
            // Splits on any of the three newline conventions.
            Regex L = new Regex("\r\n|\r|\n");
            Regex Word = new Regex(@"\s+");
            
            string fnLast = File.GetLastWriteTime(fnEv3d).ToString();
 
            using (StreamReader mysr = new StreamReader(fnEv3d, Encoding.Default)) {
                try {
                    string bufs = mysr.ReadToEnd();
                    string[] bufl = L.Split(bufs);
                    // Trimming stops leading whitespace from producing an empty first token in
                    // Word.Split, which int.Parse would reject.
                    for (int i = 0; i < bufl.Length; i++) bufl[i] = bufl[i].Trim();

                    TssInfo1.Text = fnEv3d;
                    // Uses the character count, with integer division plus one. Example: 2500
                    // characters gives 2500/1024 = 2, then +1, so "3KB". Any file shows at least
                    // 1KB.
                    TssInfo2.Text = (bufs.Length / 1024 + 1).ToString() + "KB";
                    TssInfo3.Text = fnLast;

                    // The line after a "-3" or "-4" is skipped, so text starting with "-1" is not
                    // counted as a page.
                    int iCount = 0;
                    for (int i = 0; i < bufl.Length; i++) {
                        if (bufl[i] == string.Empty) continue;

                        if (bufl[i].StartsWith("-1")) 
                            iCount++;
                        else if (bufl[i].StartsWith("-3") || bufl[i].StartsWith("-4"))
                            i++;
                    }
                    // No page marker means nothing is loaded and nPage stays 0.
                    if (iCount == 0) return;

                    nData = new int[iCount];
                    // iPageM is the index of the page being counted and jCountM is the number of
                    // records seen on it.
                    int iPageM = -1, jCountM = 0;

                    for(int i = 0;i < bufl.Length;i++){
                        if (bufl[i] == string.Empty) continue;

                        string[] bufw = Word.Split(bufl[i]);
                        int iData = int.Parse(bufw[0]);

                        //new page
                        if (iData == -1) {
                            // The closing count is stored only when the page has records, matching
                            // the rule for advancing iPageM.
                            if (iPageM >= 0 && jCountM > 0) nData[iPageM] = jCountM;
                            if (iPageM == -1 || jCountM > 0) iPageM++;
                            jCountM = 0;
                        }
                        //char
                        else if (iData == -3 || iData == -4){
                            jCountM++;
                            i++;
                        }
                        //data
                        else jCountM++;
                    }
                    // Stores the count for the last page, which no later "-1" closes.
                    if (iPageM >= 0)
                        nData[iPageM] = jCountM;
                    else return;

                    // nPage is the count of pages opened by the second pass; repeated "-1" lines
                    // share one page, so it can be less than the count of "-1" lines.
                    nPage  = iPageM + 1;
                    Data  = new ev3d_t[nPage][];
                    for(int i = 0;i < nPage;i++){
                        Data[i] = new ev3d_t[nData[i]];
                        for (int j = 0; j < nData[i]; j++) Data[i][j] = new ev3d_t();
                    }

                    // Repeats the page-advance rule of the counting pass so each page index
                    // matches the array sized for it.
                    int iPage = -1, iLine = 0;
                    for (int i = 0; i < bufl.Length; i++) {
                        if (bufl[i] == string.Empty) continue;

                        string[] bufw = Word.Split(bufl[i]);
                        int iData = int.Parse(bufw[0]);

                        //new page
                        if (iData == -1) {
                            if (iPage == -1 || iLine > 0) iPage++;
                            iLine = 0;
                        }
                        //char
                        else if (iData == -3) {
                            // Only the code is kept for "-3". Its text line is skipped unread.
                            Data[iPage][iLine].idx = iData;

                            iLine++;
                            i++;
                        }
                        else if (iData == -4) {
                            Data[iPage][iLine].idx = iData;
                            // Token layout is "-4 index height r g b". Paint uses height as the
                            // font size in points. The text is the whole next trimmed line.
                            Data[iPage][iLine].index = int.Parse(bufw[1]);
                            Data[iPage][iLine].hgt = float.Parse(bufw[2]);
                            for (int j = 0; j < 3; j++)
                                Data[iPage][iLine].rgb[j] = byte.Parse(bufw[3 + j]);
                            Data[iPage][iLine].str = bufl[i + 1];

                            iLine++;
                            i++;
                        }
                        //data
                        else if (iData > 0) {
                            // Color follows the n vertices, at token 3n+2. Example: "2 7 0 0 0 1 1
                            // 1 255 0 0" gives a red segment from the origin to (1,1,1), with
                            // color starting at token 8.
                            Data[iPage][iLine].idx = iData;
                            Data[iPage][iLine].index = int.Parse(bufw[1]);
                            for (int j = 0; j < iData; j++) {
                                // Coordinates are parsed with the current culture.
                                Data[iPage][iLine].xvt[j] = double.Parse(bufw[2 + 3 * j]);
                                Data[iPage][iLine].yvt[j] = double.Parse(bufw[3 + 3 * j]);
                                Data[iPage][iLine].zvt[j] = double.Parse(bufw[4 + 3 * j]);
                            }
                            for (int j = 0; j < 3; j++)
                                Data[iPage][iLine].rgb[j] = byte.Parse(bufw[3 * iData + 2 + j]);

                            iLine++;
                        }
                    }
                }
                catch (Exception er) {
                    // Any parse error is shown here. nPage and the arrays are already set by this
                    // point, so records filled before the error are still drawn.
                    MessageBox.Show(er.Message, "ReadEv3");
                }
            }
        }

        void SetPageButtonStatus()
        {
            // Example: with nPage 3 and iPage 0, Next is on and Prev is off. First and Last stay
            // on whenever there are two or more pages.
            TsbNext.Enabled = nPage > 1 && iPage < nPage - 1;
            TsbPrev.Enabled = nPage > 1 && iPage > 0;
            TsbFirst.Enabled = TsbLast.Enabled = nPage > 1;
        }

        void PicEv3d_Paint(object sender, PaintEventArgs e)
        {
            // Painting goes through the Graphics overload so copy and save render the same picture
            // into a bitmap.
            PicEv3d_Paint(e.Graphics);
        }

        void PicEv3d_Paint(Graphics g)
        {
            if (nPage == 0) return;
            if (iPage < 0 || iPage >= nPage) return;

            this.Text = Application.ProductName + " " + (iPage + 1).ToString() + "/"
                                                 + nPage.ToString();
            // Adding 0.5 and truncating rounds non-negative angles to the nearest degree, so 59.6
            // shows as 60.
            int iTheta = (int)(Theta + 0.5), iPhi = (int)(Phi + 0.5);
            TssInfo5.Text = "theta=" + iTheta.ToString() + "deg phi=" + iPhi.ToString() + "deg";

            // rgbm tracks the pen's current color, starting at black. The pen is recolored only
            // when a segment's color differs from the previous one.
            int[] rgbm = new int [3];
            Pen pen = new Pen(Color.FromArgb(rgbm[0], rgbm[1], rgbm[2]));

            for(int i = 0;i < NLine;i++){
                if (Line[i].rgb[0] != rgbm[0] || Line[i].rgb[1] != rgbm[1] || Line[i].rgb[2] != rgbm[2]) {
                    pen.Color = Color.FromArgb(Line[i].rgb[0], Line[i].rgb[1], Line[i].rgb[2]);
                    Array.Copy(Line[i].rgb, rgbm, 3);
                }
                g.DrawLine(pen, Line[i].xp[0], Line[i].yp[0], Line[i].xp[1], Line[i].yp[1]);
            }
            pen.Dispose();

            // Labels stack from the top-left corner. Each one moves the next down by 1.7 times its
            // height, so height 10 places the next label at y = 5 + 17 = 22.
            float xMes = 5.0f, yMes = 5.0f;
            for(int i = 0;i < nData[iPage];i++){
                if (Data[iPage][i].idx == -4) {
                    float size = Data[iPage][i].hgt;
                    Font font = new Font(FontFamily.GenericSansSerif, size);
                    Brush brush = new SolidBrush(Color.FromArgb(Data[iPage][i].rgb[0],
                                                                Data[iPage][i].rgb[1],
                                                                Data[iPage][i].rgb[2]));

                    g.DrawString(Data[iPage][i].str, font, brush, xMes, yMes);
                    yMes += 1.7f * size;

                    brush.Dispose();
                    font.Dispose();
                }
            }

            double dAxis = 35.0;
            // The axis marker is 35 px long and anchored 50 px from the left and bottom edges.
            AxisXYZ(g, 50.0, picEv.Height - 50, dAxis, Theta, Phi);
        }

        /// <summary>
        /// Code 2 becomes one segment, 3 becomes three and 4 becomes four. Codes 3 and 4 are closed
        /// polygons: the end index wraps with modulo, so four vertices give edges 0-1, 1-2, 2-3 and
        /// 3-0. Text and other codes add nothing.
        /// </summary>
        void MakeLineData()
        {
            if (nPage == 0) return;

            //make Line
            int iLine = 0;
            for (int i = 0; i < nData[iPage]; i++) {
                iLine += Data[iPage][i].idx == 2 ? 1
                    : (Data[iPage][i].idx == 3 ? 3
                        : (Data[iPage][i].idx == 4 ? 4 : 0)
                    );
            }
            NLine = iLine;
            // With no segments, Line keeps its old array, but NLine 0 makes Projection and paint
            // skip it.
            if (NLine == 0) return;

            Line = new ev3dLine_t[NLine];
            for (int i = 0; i < NLine; i++) Line[i] = new ev3dLine_t();

            iLine = 0;
            for (int i = 0; i < nData[iPage]; i++) {
                if (Data[iPage][i].idx == 2) {      //line
                    Line[iLine].pos[0, 0] = Data[iPage][i].xvt[0];
                    Line[iLine].pos[0, 1] = Data[iPage][i].yvt[0];
                    Line[iLine].pos[0, 2] = Data[iPage][i].zvt[0];

                    Line[iLine].pos[1, 0] = Data[iPage][i].xvt[1];
                    Line[iLine].pos[1, 1] = Data[iPage][i].yvt[1];
                    Line[iLine].pos[1, 2] = Data[iPage][i].zvt[1];

                    Array.Copy(Data[iPage][i].rgb, Line[iLine].rgb, 3);
                    iLine++;
                }
                else if (Data[iPage][i].idx == 3) { //box      p1p2p3-p4
                    for (int j = 0; j < 3; j++) {
                        int k0 = j;
                        int k1 = (j + 1) % 3;

                        Line[iLine].pos[0, 0] = Data[iPage][i].xvt[k0];
                        Line[iLine].pos[0, 1] = Data[iPage][i].yvt[k0];
                        Line[iLine].pos[0, 2] = Data[iPage][i].zvt[k0];

                        Line[iLine].pos[1, 0] = Data[iPage][i].xvt[k1];
                        Line[iLine].pos[1, 1] = Data[iPage][i].yvt[k1];
                        Line[iLine].pos[1, 2] = Data[iPage][i].zvt[k1];

                        Array.Copy(Data[iPage][i].rgb, Line[iLine].rgb, 3);
                        iLine++;
                    }
                }
                else if (Data[iPage][i].idx == 4) { //quadrangle p1p2p3p4-p5
                    for (int j = 0; j < 4; j++) {
                        int k0 = j;
                        int k1 = (j + 1) % 4;

                        Line[iLine].pos[0, 0] = Data[iPage][i].xvt[k0];
                        Line[iLine].pos[0, 1] = Data[iPage][i].yvt[k0];
                        Line[iLine].pos[0, 2] = Data[iPage][i].zvt[k0];

                        Line[iLine].pos[1, 0] = Data[iPage][i].xvt[k1];
                        Line[iLine].pos[1, 1] = Data[iPage][i].yvt[k1];
                        Line[iLine].pos[1, 2] = Data[iPage][i].zvt[k1];

                        Array.Copy(Data[iPage][i].rgb, Line[iLine].rgb, 3);
                        iLine++;
                    }
                }
            }
        }

        /// <summary>
        /// Endpoints are copied into a flat array so GetCenterSpan can find the page's bounding
        /// box. Each point is then projected onto two unit vectors, and the box center is mapped to
        /// the picture center plus the pan offsets. The scale makes the box diagonal span the
        /// shorter picture side times Gfctr.
        /// </summary>
        void Projection()
        {
            if (nPage == 0) return;

            double[,] pos = new double[2 * NLine,3];
            for(int i = 0;i < NLine;i++){
                pos[2 * i,0] = Line[i].pos[0,0];
                pos[2 * i,1] = Line[i].pos[0,1];
                pos[2 * i,2] = Line[i].pos[0,2];

                pos[2 * i + 1,0] = Line[i].pos[1,0];
                pos[2 * i + 1,1] = Line[i].pos[1,1];
                pos[2 * i + 1,2] = Line[i].pos[1,2];
            }

            double rtheta = Theta * Deg2Rad
                  , sTheta = Math.Sin(rtheta), cTheta = Math.Cos(rtheta);

            double rphi = Phi * Deg2Rad
                 , sphi = Math.Sin(rphi), cphi = Math.Cos(rphi);

            // e1 is the screen-right vector and e2 the screen-up vector. Both are perpendicular to
            // the view direction (sinθcosφ, sinθsinφ, cosθ). Example: θ=90 and φ=0 give e1=(0,1,0)
            // and e2=(0,0,1), so Y points right and Z points up.
            double e11 = -sphi, e12 = cphi, e13 = 0.0;
            double e21 = -cTheta * cphi, e22 = -cTheta * sphi, e23 = sTheta;

            int wide = picEv.Width, height = picEv.Height;

            double x0, y0, z0, dspan;
            // With no segments the defaults are center 0 and span 1, so the division below stays
            // finite.
            GetCenterSpan(2 * NLine, pos, out x0, out y0, out z0, out dspan);

            // Example: a 500x400 picture with a diagonal of 10 and Gfctr 1 gives 400/10 = 40 px
            // per unit.
            double Gfactor = Gfctr * Math.Min(wide, height) / dspan;

            // The projected box center is subtracted from every point so the center lands at the
            // middle of the picture.
            double re1 = e11 * x0 + e12 * y0 + e13 * z0;
            double re2 = e21 * x0 + e22 * y0 + e23 * z0;

            for (int j = 0; j < NLine; j++) {
                for (int i = 0; i < 2; i++) {
                    double x = Line[j].pos[i, 0];
                    double y = Line[j].pos[i, 1];
                    double z = Line[j].pos[i, 2];

                    double x1 = e11 * x + e12 * y + e13 * z;
                    double y1 = e21 * x + e22 * y + e23 * z;

                    Line[j].xp[i] = (int)(wide / 2.0 + Gfactor * (x1 - re1) + Xoffset);
                    // Subtracting from height flips the axis, because screen y grows downward
                    // while e2 points up.
                    Line[j].yp[i] = height - (int)(height / 2.0 + Gfactor * (y1 - re2) + Yoffset);
                }
            }
        }

        /// <summary>
        /// Angles, zoom and pan carry over between pages, but Projection refits scale and center to
        /// the new page's box.
        /// </summary>
        void Page_Click(object sender, EventArgs e)
        {
            if (sender == TsbFirst) iPage = 0;
            else if (sender == TsbPrev) {
                if (iPage > 0) iPage--;
            }
            else if (sender == TsbNext) {
                if (iPage < nPage - 1) iPage++;
            }
            else if (sender == TsbLast) iPage = nPage - 1;
            SetPageButtonStatus();

            MakeLineData();
            Projection();
            picEv.Invalidate();
        }

        void Plot_Clicked(object sender, EventArgs e)
        {
            if (sender == TsbX) {
                Theta = 90.0; Phi = 0.0; Gfctr = 1.0;
                Xoffset = Yoffset = 0.0;
            }
            else if (sender == TsbY) {
                Theta = 90.0; Phi = 90.0; Gfctr = 1.0;
                Xoffset = Yoffset = 0.0;
            }
            else if (sender == TsbZ) {
                // θ=0 and φ=270 give e1=(1,0,0) and e2=(0,1,0), so X points right and Y up, seen
                // from +Z.
                Theta = 0.0; Phi = 270.0; Gfctr = 1.0;
                Xoffset = Yoffset = 0.0;
            }
            else return;
 
            MakeLineData();
            Projection();
            picEv.Invalidate();
        }

        private void picEv_MouseDown(object sender, MouseEventArgs e)
        {
            // A press of any button starts a drag. MouseMove decides by button.
            Xold = e.X; Yold = e.Y; MouseDrag = true;
        }

        private void picEv_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDrag = false;
        }

        private void picEv_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && MouseDrag) {
                // Degrees per pixel shrink as the picture grows. For a 500x500 picture this is
                // 0.5.
                double dThetaPhi = 500.0 / (picEv.Width + picEv.Height);

                Theta -= dThetaPhi * (e.Y - Yold);
                Phi   -= dThetaPhi * (e.X - Xold);

                // Theta is clamped to [0,180]. Phi is wrapped by one 360 step, which keeps it in
                // range for moves smaller than a full turn.
                if (Theta < 0.0) Theta = 0.0;
                if (Theta > 180.0) Theta = 180.0;
                if (Phi > 360) Phi -= 360.0;
                if (Phi < 0) Phi += 360.0;

                Xold = e.X; Yold = e.Y;
                Projection();
                picEv.Invalidate();
            }
            else if (e.Button == MouseButtons.Right && MouseDrag) {
                Xoffset += e.X - Xold;
                // Subtracted because screen y grows downward, while Projection adds Yoffset before
                // flipping.
                Yoffset -= e.Y - Yold;

                Xold = e.X; Yold = e.Y;
                Projection();
                picEv.Invalidate();
            }
        }

        private void mouseWheel(object sender, MouseEventArgs e)
        {
            // Only the sign of this value is used, so each wheel event zooms by a factor of 1.1
            // whatever its size. The handler is attached to the form, not to the picture box.
            double i = e.Delta * SystemInformation.MouseWheelScrollLines / 120.0;
            Gfctr *= (i > 0) ? 1.1 : 1.0 / 1.1;

            Projection();
            picEv.Invalidate();
        }

        void Zoom_Clicked(object sender, EventArgs e)
        {
            if (sender == TsbZoomIn) {
                // A factor of √2 means two clicks double or halve the size. TsbInit resets zoom
                // and pan but keeps the angles.
                Gfctr *= Math.Sqrt(2.0);
            } 
            else if (sender == TsbZoomOut) {
                Gfctr /= Math.Sqrt(2.0);
            } 
            else if (sender == TsbInit) {
                Gfctr = 1.0; Xoffset = Yoffset = 0.0;
            }

            Projection();
            picEv.Invalidate();
        }

        private void ev3d_Resize(object sender, EventArgs e)
        {
            // The picture box fills the client area between the two strips. Projection reruns
            // because its scale depends on this size.
            picEv.Height = ClientSize.Height - toolStrip.Height - statusStrip.Height;
            picEv.Width  = ClientSize.Width;
            TssInfo4.Text = picEv.Width.ToString() + "x" + picEv.Height.ToString() + "px";

            Projection();
            picEv.Invalidate();
        }

        private void TsbCopy_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Copy to the clipboard."
                    , Application.ProductName
                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {

                int wide = picEv.Width, height = picEv.Height;
                // A fresh bitmap the size of the picture box is drawn by the shared paint routine,
                // so it matches the screen.
                Bitmap bmp = new Bitmap(wide, height);

                using (Graphics g = Graphics.FromImage(bmp)) {
                    g.Clear(picEv.BackColor);
                    PicEv3d_Paint(g);
                }

                DataObject data = new DataObject();
                data.SetData(bmp);
                // Passing true asks that the data stay on the clipboard after the program exits.
                Clipboard.SetDataObject(data, true);
            }
        }

        private void TsbSave_Click(object sender, EventArgs e)
        {
            //"PNG (*.png)|*.png|...の形式で保存ファイルの情報を作る。
            saveFileDialog.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif|BMP (*.bmp)|*.bmp";
            saveFileDialog.FileName = "ev3d";

            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                try {
                    //保存ファイル名を取得する。
                    string filename = saveFileDialog.FileName;

                    //ファイル保存形式を決める。
                    System.Drawing.Imaging.ImageFormat saveFormat;
                    // Lower-casing lets ".PNG" match. An extension other than the five listed,
                    // such as ".jpeg", returns without writing a file.
                    switch (Path.GetExtension(filename).ToLower()) {
                        case ".png":
                            saveFormat = System.Drawing.Imaging.ImageFormat.Png;
                            break;

                        case ".jpg":
                            saveFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;

                        case ".gif":
                            saveFormat = System.Drawing.Imaging.ImageFormat.Gif;
                            break;

                        case ".tif":
                            saveFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;

                        case ".bmp":
                            saveFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;

                        default:
                            return;
                    }

                    int wide = picEv.Width, height = picEv.Height;
                    using (Bitmap bmp = new Bitmap(wide, height))
                    using (Graphics g = Graphics.FromImage(bmp)) {
                        g.Clear(picEv.BackColor);
                        PicEv3d_Paint(g);
                        bmp.Save(filename, saveFormat);
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void TsbHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show("mouse left drag : rotation" 
                         + "\nmouse right drag : translation"
                         + "\nmouse wheel : zoom"
                         , Application.ProductName
                         , MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

        void ReadIni()
        {
            // The ini file sits next to the executable, not in the working directory.
            string fnIni = Application.StartupPath
                   + Path.DirectorySeparatorChar + "ev3d.ini";

            if (!File.Exists(fnIni)) return;

            using (StreamReader mysr = new StreamReader(fnIni, Encoding.Default)) {
                try {
                    string buf;
                    while ((buf = mysr.ReadLine()) != null) {
                        // Lines have the form key=comma-separated values. Lines without '=' are
                        // skipped.
                        string[] bufa = buf.Split('=');
                        if (bufa.Length < 2) continue;

                        string[] bufs = bufa[1].Split(',');
                        switch (bufa[0]) {
                            case "Version":
                                int major = int.Parse(bufs[0]);
                                int minor = int.Parse(bufs[1]);
                                break;

                            // Negative left or top becomes 0, and a non-positive width or height
                            // becomes the default. A line with fewer than four fields throws, and
                            // the catch below reports it, keeping keys read before it.
                            case "Window":
                                int l;
                                int.TryParse(bufs[0], out l);
                                if (l < 0) l = 0;

                                int t;
                                int.TryParse(bufs[1], out t);
                                if (t < 0) t = 0;

                                int w;
                                int.TryParse(bufs[2], out w);
                                if (w <= 0) w = Width_win_0;

                                int h;
                                int.TryParse(bufs[3], out h);
                                if (h <= 0) h = Height_win_0;

                                Left_win = l;
                                Top_win  = t;
                                Width_win = w;
                                Height_win = h;
                                break;

                            case "Angle":
                                // Invariant culture matches WriteIni, so the decimal point
                                // survives any locale. A failed parse sets the angle to 0.
                                double.TryParse(bufs[0], NumberStyles.Float, CultureInfo.InvariantCulture, out Theta);
                                double.TryParse(bufs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out Phi);

                                break;
                        }
                    }
                }
                catch (Exception er) {
                    MessageBox.Show(er.Message, "ReadIni");
                }
            }
        }

        void WriteIni()
        {
            string fnIni = Application.StartupPath
               + Path.DirectorySeparatorChar + "ev3d.ini";

            using (StreamWriter mysw = new StreamWriter(fnIni, false, Encoding.Default)) {
                try {
                    Version v1 = new Version(Application.ProductVersion);
                    mysw.WriteLine("Version={0},{1}", v1.Major, v1.Minor);
                    // Saves the picture-box size, not the client size, because the constructor
                    // adds the strip heights back when restoring.
                    mysw.WriteLine("Window={0},{1},{2},{3}", Left, Top,
                                                             picEv.Width, picEv.Height);
                    // Written with the invariant culture so ReadIni parses it the same way in
                    // every locale.
                    mysw.WriteLine(string.Format(CultureInfo.InvariantCulture, "Angle={0},{1}", Theta, Phi));
                }
                catch (Exception er) {
                    MessageBox.Show(er.Message, "WriteIni");
                }
            }
        }

        // GetCenterSpan computes the extents of an array of 3D points.
        // Input:
        //   n - the number of points in the array.
        //   pos - an array of points
        // Output:
        //   x0,y0,z0 - the location of the center
        //   dspan - the length of the diagonal of the box containing the points.
        void GetCenterSpan(int n, double[,] pos,
            out double x0, out double y0, out double z0, out double dspan)
        {
            // These defaults cover n ≤ 0. A span of 1 keeps Projection's division finite.
            x0 = y0 = z0 = 0;
            dspan = 1;
            if (n <= 0) return;

            double xmin, ymin, zmin, xmax, ymax, zmax;
            // Seeding from the first point avoids sentinel values. Example: points (0,0,0) and
            // (3,4,0) give center (1.5,2,0) and dspan 5.
            xmin = xmax = pos[0,0];
            ymin = ymax = pos[0,1];
            zmin = zmax = pos[0,2];

            for (int i = 0; i < n; i++) {
                xmin = Math.Min(xmin, pos[i, 0]);
                xmax = Math.Max(xmax, pos[i, 0]);
                ymin = Math.Min(ymin, pos[i, 1]);
                ymax = Math.Max(ymax, pos[i, 1]);
                zmin = Math.Min(zmin, pos[i, 2]);
                zmax = Math.Max(zmax, pos[i, 2]);
            }

            x0 = (xmin + xmax) / 2; y0 = (ymin + ymax) / 2; z0 = (zmin + zmax) / 2;
            dspan = Math.Sqrt((xmax - xmin) * (xmax - xmin)
                            + (ymax - ymin) * (ymax - ymin)
                            + (zmax - zmin) * (zmax - zmin));
            // Identical points give a zero span, which is replaced by 1 so the scale stays finite.
            if (dspan <= 0) dspan = 1;
        }

        /// <summary>
        /// Each axis uses the same projection as Projection, with unit length scaled by da. Screen
        /// x is the axis's e1 component and screen y its e2 component, so X uses (-sinφ, -cosθcosφ)
        /// and Z has no horizontal part because e13 is 0. dy is subtracted because screen y grows
        /// downward.
        /// </summary>
        void AxisXYZ(Graphics g, double x0, double y0, double da, double theta, double phi)
        {
            double dx, dy;
            Font font = new Font(FontFamily.GenericSansSerif, 10);

            dx = da * -Math.Sin(phi * Deg2Rad);
            dy = da * (-Math.Cos(theta * Deg2Rad) * Math.Cos(phi * Deg2Rad));
            g.DrawLine(Pens.Black, (float)x0, (float)y0, (float)(x0 + dx), (float)(y0 - dy));
            // The label sits at 1.2 times the axis length, shifted 6 px back to roughly center the
            // letter on that point.
            g.DrawString("X", font, Brushes.Black, (float)(x0 + 1.2 * dx - 6.0), (float)(y0 - 1.2 * dy - 6.0));

            dx = da * Math.Cos(phi * Deg2Rad);
            dy = da * (-Math.Cos(theta * Deg2Rad) * Math.Sin(phi * Deg2Rad));
            g.DrawLine(Pens.Black, (float)x0, (float)y0, (float)(x0 + dx), (float)(y0 - dy));
            g.DrawString("Y", font, Brushes.Black, (float)(x0 + 1.2 * dx - 6.0), (float)(y0 - 1.2 * dy - 6.0));

            dx = 0.0;
            dy = da * Math.Sin(theta * Deg2Rad);
            g.DrawLine(Pens.Black, (float)x0, (float)y0, (float)(x0 + dx), (float)(y0 - dy));
            g.DrawString("Z", font, Brushes.Black, (float)(x0 + 1.2 * dx - 6.0), (float)(y0 - 1.2 * dy - 6.0));

            font.Dispose();
        }

        /// <summary>
        /// STAThread is needed because clipboard access and the common dialogs require a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Ev3d(args));
        }
    }
}
