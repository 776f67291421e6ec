/*
 * Shows a maximized about screen whose credit lines scroll upward over a background image taken
 * from a hidden picture box. The constructor picks timing for the device, starts the timer and
 * fills the line list, wrapping any translation credit into rows. Each timer tick redraws the
 * whole frame off screen: it copies the background, draws every line at an offset set by the
 * scroll position, and repaints the top band through DrawAlphaMask so that text fades or is hidden
 * there. Then it copies the frame to the window. The OK menu item stops the timer and closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using Microsoft.Win32;

namespace CHTEditor
{
	public class CHTEditor_About : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private MainMenu mainMenu;
		private MenuItem mnuEmpty;
		private MenuItem mnuOK;
        private PictureBox imgMaster;
        private System.Windows.Forms.Timer tmrScroll;

        /// <summary>
        /// Timer period in milliseconds; the constructor changes it when IsHD2 is true, so it is
        /// not a constant.
        /// </summary>
        private int CINT_TIMER_INTERVAL = 80;
        /// <summary>
        /// Pixels the text moves up on each tick; with the default values that is 3 pixels every 80
        /// ms.
        /// </summary>
        private int CINT_SCROLL_VALUE = 3;
        /// <summary>
        /// Vertical spacing in pixels between one credit line and the next; it also sets the total
        /// scroll distance.
        /// </summary>
        private int CINT_TEXT_HEIGHT = 35;
        /// <summary>
        /// Height in pixels of each band that DrawAlphaMask blends at a lower opacity.
        /// </summary>
        private int CINT_ALPHA_BLOCK_HEIGHT = 5;

        private List<string> about = new List<string>();
        /// <summary>
        /// Pixels scrolled since the last wrap; it grows on each tick and returns to 0 once the
        /// last line has passed the top band.
        /// </summary>
        private int scrollY = 0;
        private bool isHD2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer Generated Code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(CHTEditor_About));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuEmpty = new System.Windows.Forms.MenuItem();
			this.mnuOK = new System.Windows.Forms.MenuItem();
            this.imgMaster = new System.Windows.Forms.PictureBox();
            this.tmrScroll = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.mnuEmpty);
            this.mainMenu.MenuItems.Add(this.mnuOK);
            // 
            // mnuEmpty
            // 
            this.mnuEmpty.Enabled = false;
            this.mnuEmpty.Text = "";
            // 
            // mnuOK
            // 
            this.mnuOK.Text = "OK";
            this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
            // 
            // imgMaster
            // 
            this.imgMaster.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right;
            this.imgMaster.Image = ((System.Drawing.Image)(resources.GetObject("imgMaster.Image")));
            this.imgMaster.Location = new System.Drawing.Point(0, 0);
            this.imgMaster.Name = "imgMaster";
            this.imgMaster.Size = new System.Drawing.Size(480, 748);
            this.imgMaster.Visible = false;
            // 
            // tmrScroll
            // 
            this.tmrScroll.Tick += new System.EventHandler(this.tmrScroll_Tick);
            // 
            // CHTEditor_About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 748);
            this.Controls.Add(this.imgMaster);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu;
            this.Name = "CHTEditor_About";
            this.Text = "CHTEditor_About";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

		}

        #endregion

        /// <summary>
        /// Returns true only when the registry identity value equals one specific device name
        /// string. If the key or value is missing, GetValue or ToString throws, and the catch turns
        /// that into false.
        /// </summary>
        private bool IsHD2()
        {
            try
            {
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey("Ident");
                string name = rKey.GetValue("OrigName").ToString();
                rKey.Close();

                return (name == "HTC_HD2");
            }
            catch
            {
                return false;
            }
        }

		public CHTEditor_About(CHTEditor_Language Language)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            isHD2 = IsHD2();
            
            // On that device the timer runs faster with a smaller step (2 pixels every 50 ms), so
            // it scrolls at about the same rate in smaller steps.
            if (isHD2)
            {
                CINT_TIMER_INTERVAL = 50;
                CINT_SCROLL_VALUE = 2;
            }

			this.WindowState = FormWindowState.Maximized;

            tmrScroll.Interval = CINT_TIMER_INTERVAL;
            tmrScroll.Enabled = true;


            about.Add("CHTEditor v1.8.5.1");
            about.Add("written by Alex Sample");
            about.Add("");

            // Add translation author(s)
            if (Language.TRANSLATION_TEXT != "")
            {
                string transLines = Language.TRANSLATION_TEXT;

                // Wraps the translation credit into rows of at most 28 characters. If the cut at
                // 28 falls inside a word, the part of that word before the cut moves to the start
                // of the next row. For example, with the last space at index 24, characters 25–27
                // move down. A row with no space is cut at 28 as it is. A second pass does the same
                // for row two, and anything beyond row three stays unwrapped in row three.
                if (transLines.Length > 28)
                {

                    
                    string line1 = transLines.Substring(0, 28);
                    string line2 = transLines.Substring(28);
                    string line3 = "";

                    // A split is skipped when the cut already falls between words or the first row
                    // has no space; Trim then drops the space at the cut.
                    if (line1.EndsWith(" ") || line2.StartsWith(" ") || line1.IndexOf(" ") < 0)
                    {
                        // Don't split	
                        line1 = line1.Trim();
                        line2 = line2.Trim();
                    }
                    else
                    {
                        // Split
                        line2 = line1.Substring(line1.LastIndexOf(" ") + 1) + line2;
                        line1 = line1.Substring(0, line1.LastIndexOf(" "));
                    }

                    // Second pass over the carried-over text, with the same three no-split cases
                    // as the first pass.
                    if (line2.Length > 28)
                    {
                        line3 = line2.Substring(28);
                        line2 = line2.Substring(0, 28);

                        if (line2.EndsWith(" ") || line3.StartsWith(" ") || line2.IndexOf(" ") < 0)
                        {
                            // Don't split
                            line2 = line2.Trim();
                            line3 = line3.Trim();
                        }
                        else
                        {
                            // Split
                            line3 = line2.Substring(line2.LastIndexOf(" ") + 1) + line3;
                            line2 = line2.Substring(0, line2.LastIndexOf(" "));
                        }
                    }

                    // The first row gets a bullet and the later rows a three-space indent, which
                    // matches the other credit entries.
                    about.Add("• " + line1);
                    about.Add("   " + line2);
                    if ( line3 != "") {	about.Add("   " + line3);}

                }
                else
                {
                    about.Add("• " + Language.TRANSLATION_TEXT );
                }
                about.Add("");
                
            }

            about.Add("Much thanks to...");
            about.Add("");
            about.Add("• TabBuilderOne for the excellent");
            about.Add("   TabBuilder's Home Tab");
            about.Add("");
            about.Add("• sdkauthor for the perfect");
            about.Add("   Sense Interface SDK");
            about.Add("");
            about.Add("• artist22 for the gorgeous graphics");
            about.Add("");
            about.Add("• helper77 for his great ");
            about.Add("   coding assistance");
            about.Add("");
            about.Add("• fixer88 for his invaluable help");
            about.Add("   fixing the export problem");
            about.Add("");
            about.Add("and of course the TabBuilder beta testers...");
            about.Add("");
            about.Add("   tester01");
            about.Add("   tester02");
            about.Add("   artist22");
            about.Add("   tester03");
            about.Add("   tester04");
            about.Add("   tester05");
            about.Add("   helper77");
            about.Add("   tester06");
            about.Add("   tester07");
            about.Add("   tester08");
            about.Add("   tester09");
            about.Add("   tester10");
            about.Add("   tester11");
		}


        /// <summary>
        /// Repaints the top of the frame from a clean copy of the background so that text scrolling
        /// there is covered. On the one device, row 0 to 134 is copied fully opaque. Each step lp
        /// from 1 to 24 then copies a 5-pixel band at y = 130 + lp*5 with opacity 255 - lp*10. For
        /// example, lp 1 covers rows 135–139 at 245 and lp 24 covers rows 250–254 at 15, so text
        /// fades in gradually below the header. Other devices get a plain opaque copy of the top
        /// 130 rows.
        /// </summary>
        private void DrawAlphaMask(Graphics gx)
        {
            if (isHD2)
            {
                Bitmap mask = new Bitmap(imgMaster.Image);
                Graphics maskGx = Graphics.FromImage(mask);

                for (int lp = 0; lp < 25; ++lp)
                {
                    // The device contexts are taken and released in each step, so the Graphics
                    // objects are free again before the next step and before disposal.
                    IntPtr hdcMask = gx.GetHdc();
                    IntPtr hdcSrcMask = maskGx.GetHdc();
                    BlendFunction blendFunction = new BlendFunction();
                    blendFunction.BlendOp = 0;
                    blendFunction.BlendFlags = 0;
                    blendFunction.SourceConstantAlpha = Convert.ToByte(255 - (lp * 10)); //global (min) alpha value (0-255)
                    blendFunction.AlphaFormat = 0;

                    if (lp == 0)
                    {
                        PlatformAPIs.AlphaBlend(hdcMask, 0, 0, this.Width, 135,
                            hdcSrcMask, 0, 0, this.Width, 135, blendFunction);
                    }
                    else
                    {
                        PlatformAPIs.AlphaBlend(hdcMask, 0, 130 + (lp * CINT_ALPHA_BLOCK_HEIGHT), this.Width, CINT_ALPHA_BLOCK_HEIGHT,
                            hdcSrcMask, 0, 130 + (lp * CINT_ALPHA_BLOCK_HEIGHT), this.Width, CINT_ALPHA_BLOCK_HEIGHT, blendFunction);
                    }

                    gx.ReleaseHdc(hdcMask);
                    maskGx.ReleaseHdc(hdcSrcMask);
                }

                maskGx.Dispose();

                mask.Dispose();
                mask = null;
            }
            else
            {
                gx.DrawImage(imgMaster.Image, new Rectangle(0, 0, this.Width, 130), new Rectangle(0, 0, this.Width, 130), GraphicsUnit.Pixel);
            }
        }


        /// <summary>
        /// Redraws one frame. Line lp is drawn at y = Height - scrollY + lp*35, so each line starts
        /// below the bottom edge and moves up.
        /// </summary>
        private void tmrScroll_Tick(object sender, EventArgs e)
        {
            // Add scroll amount
            scrollY += CINT_SCROLL_VALUE ;

            // Check when to reset the scroll value
            if (scrollY + 130 > this.Height + (CINT_TEXT_HEIGHT * about.Count()))
            {
                scrollY = 0;
            }

            // Create the new image to draw to
            Bitmap newImage = new Bitmap(imgMaster.Image);
            Graphics gx = Graphics.FromImage(newImage);
            SolidBrush white = new SolidBrush(Color.White);
            for (int lp = 0; lp < about.Count(); lp++)
            {
                Font useFont = this.Font;
                if (lp == 0)
                {
                    // Only the first line gets a larger bold serif font. It is created and
                    // disposed within the same step so that each tick frees it.
                    useFont = new Font(FontFamily.GenericSerif, this.Font.Size + 4, FontStyle.Bold);
                }
                gx.DrawString(about[lp], useFont, white, 20, this.Height - scrollY + (lp * CINT_TEXT_HEIGHT));
                if (lp == 0)
                {
                    useFont.Dispose();
                }
            }
            white.Dispose();

            // alpha mask the top and bottom
            DrawAlphaMask(gx);

            // The finished frame is drawn straight to the window in one copy rather than through a
            // Paint handler.
            Graphics windowGx = this.CreateGraphics();
            windowGx.DrawImage(newImage, 0, 0);
            windowGx.Dispose();

            gx.Dispose();
            newImage.Dispose();
        }

		private void mnuOK_Click(object sender, EventArgs e)
		{
            // The timer is stopped before closing so that no tick tries to draw on a form that is
            // closing.
            tmrScroll.Enabled = false;
			this.Close();

		}
	}
}
