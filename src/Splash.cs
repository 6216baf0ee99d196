using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace SmartReg
{
	public class Splash : System.Windows.Forms.Form
	{
		System.Windows.Forms.MainMenu mainMenu1;
		System.Windows.Forms.Panel panel320;
		System.Windows.Forms.Label label320_1;
		System.Windows.Forms.Label label320_2;
		System.Windows.Forms.Label label320_3;
		System.Windows.Forms.Label label320_4;
		System.Windows.Forms.Panel panel175;
		System.Windows.Forms.Label label175_5;
		System.Windows.Forms.Label label175_1;
		System.Windows.Forms.Label label175_2;
		System.Windows.Forms.Label label175_3;
		System.Windows.Forms.Label label175_4;
		System.Windows.Forms.Label label175_1_3;
		System.Windows.Forms.Panel panel310;
		System.Windows.Forms.Label label310_1;
		System.Windows.Forms.Label label310_2;
		System.Windows.Forms.Label label310_3;
		System.Windows.Forms.Label label310_4;
		System.Windows.Forms.Label label310_5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label320_6;
		private System.Windows.Forms.Label label310_6;
		private System.Windows.Forms.Label label320_5;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.MenuItem menuItem1;
	
		public Splash()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Call this overload rather than the plain Show, because only this one fills in the trial
		/// and version labels.
		/// </summary>
		public void Show(String trialText)
		{
			String version = AppHelper.GetVersionText();

			// The Load handler repeats this exact width test. If the two drift apart, the text is
			// written into a panel that stays hidden.
			if (Screen.PrimaryScreen.Bounds.Width == 240)
			{				
				label320_1.Text = trialText;			
				label320_5.Text = "SmartReg " + version;					
			}
			else if (Screen.PrimaryScreen.Bounds.Width == 320)
			{				
				label310_1.Text = trialText;			
				label310_5.Text = "SmartReg " + version;				
			}
			else
			{				
				label175_1.Text = trialText;				
				label175_5.Text = "SmartReg " + version;				
			}

			// The width matches the screen, but the height stays at the size set in
			// InitializeComponent.
			this.Width = Screen.PrimaryScreen.Bounds.Width;									

			// This resolves to the parameterless Form.Show, not this method, so there is no
			// recursion. It raises Load, which makes the panel visible.
			this.Show();
		}		
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			// Only forwards to the base Form. No extra resources are released here.
			base.Dispose( disposing );
		}		
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Splash));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.panel320 = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label320_6 = new System.Windows.Forms.Label();
			this.label320_2 = new System.Windows.Forms.Label();
			this.label320_1 = new System.Windows.Forms.Label();
			this.label320_4 = new System.Windows.Forms.Label();
			this.label320_3 = new System.Windows.Forms.Label();
			this.label320_5 = new System.Windows.Forms.Label();
			this.panel175 = new System.Windows.Forms.Panel();
			this.label175_1_3 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label175_1 = new System.Windows.Forms.Label();
			this.label175_4 = new System.Windows.Forms.Label();
			this.label175_2 = new System.Windows.Forms.Label();
			this.label175_3 = new System.Windows.Forms.Label();
			this.label175_5 = new System.Windows.Forms.Label();
			this.panel310 = new System.Windows.Forms.Panel();
			this.label310_2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label310_1 = new System.Windows.Forms.Label();
			this.label310_6 = new System.Windows.Forms.Label();
			this.label310_4 = new System.Windows.Forms.Label();
			this.label310_3 = new System.Windows.Forms.Label();
			this.label310_5 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "";
			// 
			// panel320
			// 
			this.panel320.Controls.Add(this.textBox2);
			this.panel320.Controls.Add(this.pictureBox2);
			this.panel320.Controls.Add(this.label320_6);
			this.panel320.Controls.Add(this.label320_2);
			this.panel320.Controls.Add(this.label320_1);
			this.panel320.Controls.Add(this.label320_4);
			this.panel320.Controls.Add(this.label320_3);
			this.panel320.Controls.Add(this.label320_5);
			this.panel320.Size = new System.Drawing.Size(240, 266);
			this.panel320.Visible = false;
			//
			//textBox2
			//
			this.textBox2.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
			this.textBox2.Location = new System.Drawing.Point(0, 550);
			this.textBox2.Size = new System.Drawing.Size(10, 24);			
			this.textBox2.Text = "";
			//
			//textBox1
			//
			this.textBox1.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(0, 550);
			this.textBox1.Size = new System.Drawing.Size(10, 24);			
			this.textBox1.Text = "";
			//
			//textBox3
			//
			this.textBox3.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
			this.textBox3.Location = new System.Drawing.Point(0, 550);
			this.textBox3.Size = new System.Drawing.Size(10, 24);			
			this.textBox3.Text = "";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(92, 92);
			this.pictureBox2.Size = new System.Drawing.Size(48, 48);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// label320_6
			// 
			this.label320_6.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Bold);
			this.label320_6.Location = new System.Drawing.Point(0, 172);
			this.label320_6.Size = new System.Drawing.Size(240, 22);			
			this.label320_6.Text = "Northwind Labs";
			this.label320_6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label320_2
			// 
			this.label320_2.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Regular);
			this.label320_2.Size = new System.Drawing.Size(152, 32);
			this.label320_2.Text = "Loading...";
			// 
			// label320_1
			// 
			this.label320_1.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label320_1.Location = new System.Drawing.Point(0, 236);
			this.label320_1.Size = new System.Drawing.Size(240, 22);			
			this.label320_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label320_4
			// 
			this.label320_4.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Regular);
			this.label320_4.Location = new System.Drawing.Point(0, 196);
			this.label320_4.Size = new System.Drawing.Size(240, 28);			
			this.label320_4.Text = "All Rights Reserved.";
			this.label320_4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label320_3
			// 
			this.label320_3.Font = new System.Drawing.Font("Nina", 11.25F, System.Drawing.FontStyle.Regular);
			this.label320_3.Location = new System.Drawing.Point(0, 148);
			this.label320_3.Size = new System.Drawing.Size(240, 24);			
			this.label320_3.Text = "Copyright (C) 2006";
			this.label320_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label320_5
			// 
			this.label320_5.Font = new System.Drawing.Font("Nina", 20.25F, System.Drawing.FontStyle.Bold);
			this.label320_5.ForeColor = System.Drawing.Color.DarkBlue;
			this.label320_5.Location = new System.Drawing.Point(0, 44);
			this.label320_5.Size = new System.Drawing.Size(240, 48);			
			this.label320_5.Text = "SmartReg 2.x";
			this.label320_5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel175
			// 
			this.panel175.Controls.Add(this.textBox3);
			this.panel175.Controls.Add(this.label175_1_3);
			this.panel175.Controls.Add(this.pictureBox3);
			this.panel175.Controls.Add(this.label175_1);
			this.panel175.Controls.Add(this.label175_4);
			this.panel175.Controls.Add(this.label175_2);
			this.panel175.Controls.Add(this.label175_3);
			this.panel175.Controls.Add(this.label175_5);
			this.panel175.Size = new System.Drawing.Size(176, 180);
			this.panel175.Visible = false;
			// 
			// label175_1_3
			// 
			this.label175_1_3.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label175_1_3.Size = new System.Drawing.Size(152, 22);
			this.label175_1_3.Text = "Loading...";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(72, 60);
			this.pictureBox3.Size = new System.Drawing.Size(38, 32);
			// 
			// label175_1
			// 
			this.label175_1.Font = new System.Drawing.Font("Nina", 9.0F, System.Drawing.FontStyle.Regular);
			this.label175_1.Location = new System.Drawing.Point(0, 156);
			this.label175_1.Size = new System.Drawing.Size(176, 22);			
			this.label175_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label175_4
			// 
			this.label175_4.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label175_4.Location = new System.Drawing.Point(0, 132);
			this.label175_4.Size = new System.Drawing.Size(176, 22);
			this.label175_4.Text = "All Rights Reserved.";
			this.label175_4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label175_2
			// 
			this.label175_2.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Bold);
			this.label175_2.Location = new System.Drawing.Point(0, 116);
			this.label175_2.Size = new System.Drawing.Size(176, 22);			
			this.label175_2.Text = "Northwind Labs";
			this.label175_2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label175_3
			// 
			this.label175_3.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label175_3.Location = new System.Drawing.Point(0, 100);
			this.label175_3.Size = new System.Drawing.Size(176, 22);			
			this.label175_3.Text = "Copyright (C) 2006";
			this.label175_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label175_5
			// 
			this.label175_5.Font = new System.Drawing.Font("Nina", 17.25F, System.Drawing.FontStyle.Bold);
			this.label175_5.ForeColor = System.Drawing.Color.DarkBlue;
			this.label175_5.Location = new System.Drawing.Point(4, 24);
			this.label175_5.Size = new System.Drawing.Size(176, 28);			
			this.label175_5.Text = "SmartReg 2.x";
			this.label175_5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.panel310.Controls.Add(this.textBox1);
			// 
			// panel310
			// 
			this.panel310.Controls.Add(this.label310_2);
			this.panel310.Controls.Add(this.pictureBox1);
			this.panel310.Controls.Add(this.label310_1);
			this.panel310.Controls.Add(this.label310_6);
			this.panel310.Controls.Add(this.label310_4);
			this.panel310.Controls.Add(this.label310_3);
			this.panel310.Controls.Add(this.label310_5);
			this.panel310.Size = new System.Drawing.Size(320, 180);
			this.panel310.Visible = false;
			// 
			// label310_2
			// 
			this.label310_2.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label310_2.Size = new System.Drawing.Size(70, 22);			
			this.label310_2.Text = "Loading...";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(140, 48);
			this.pictureBox1.Size = new System.Drawing.Size(40, 40);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// label310_1
			// 
			this.label310_1.Font = new System.Drawing.Font("Nina", 9.0F, System.Drawing.FontStyle.Regular);
			this.label310_1.Location = new System.Drawing.Point(0, 156);
			this.label310_1.Size = new System.Drawing.Size(320, 22);			
			this.label310_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label310_6
			// 
			this.label310_6.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label310_6.Location = new System.Drawing.Point(0, 136);
			this.label310_6.Size = new System.Drawing.Size(320, 22);			
			this.label310_6.Text = "All Rights Reserved.";
			this.label310_6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label310_4
			// 
			this.label310_4.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Bold);
			this.label310_4.Location = new System.Drawing.Point(0, 116);
			this.label310_4.Size = new System.Drawing.Size(320, 22);			
			this.label310_4.Text = "Northwind Labs";
			this.label310_4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label310_3
			// 
			this.label310_3.Font = new System.Drawing.Font("Nina", 9.75F, System.Drawing.FontStyle.Regular);
			this.label310_3.Location = new System.Drawing.Point(0, 94);
			this.label310_3.Size = new System.Drawing.Size(320, 22);			
			this.label310_3.Text = "Copyright (C) 2006";
			this.label310_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label310_5
			// 
			this.label310_5.Font = new System.Drawing.Font("Nina", 18F, System.Drawing.FontStyle.Bold);
			this.label310_5.ForeColor = System.Drawing.Color.DarkBlue;
			this.label310_5.Location = new System.Drawing.Point(0, 8);
			this.label310_5.Size = new System.Drawing.Size(320, 40);			
			this.label310_5.Text = "SmartReg 2.x";
			this.label310_5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Splash			
			// 
			this.ClientSize = new System.Drawing.Size(374, 277);
			this.Controls.Add(this.panel320);
			this.Controls.Add(this.panel175);
			this.Controls.Add(this.panel310);
			this.Menu = this.mainMenu1;
			this.Text = "SmartReg";
			this.Load += new System.EventHandler(delegate(object sender, System.EventArgs e)
											{
												Label label = null;
											
												if (Screen.PrimaryScreen.Bounds.Width == 240)
												{
													panel320.Visible = true;                                        												
													label = label320_3;
													textBox2.Focus();
													textBox2.Visible = false;
												}
												else if (Screen.PrimaryScreen.Bounds.Width == 320)
												{
													panel310.Visible = true;
													label = label310_3;
													textBox1.Focus();
													textBox1.Visible = false;
												}
												else
												{
													panel175.Visible = true;
													
													label = label175_3;
													textBox3.Focus();
													textBox3.Visible = false;
												}
												char s = (char)169;
												label.Text = new String(s, 1);
												label.Text = "Copyright " + label.Text + " 2008";												
											});	
		}		
		#endregion


	}
}
