using System;
using System.Windows.Forms;

namespace NeroSensorConfig {
	/// <summary>
	/// Edits a 32-bit typemask as its bits: item i of the list is bit i, ticked when the bit is set.
	/// </summary>
	public class TypeMask : System.Windows.Forms.Form {
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TypeMask() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			for (int i = 0; i < 32; i++) checkedListBox1.Items.Add(i.ToString());
		}

		public uint TypeMaskValue {
			get {
				uint value = 0;
				foreach (int i in checkedListBox1.CheckedIndices) value |= 1u << i;
				return value;
			}
			set {
				for (int i = 0; i < 32; i++) checkedListBox1.SetItemChecked(i, (value & (1u << i)) != 0);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.ColumnWidth = 40;
			this.checkedListBox1.Location = new System.Drawing.Point(8, 8);
			this.checkedListBox1.MultiColumn = true;
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(336, 140);
			this.checkedListBox1.TabIndex = 0;
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(184, 160);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "OK";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(264, 160);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = "Cancel";
			// 
			// TypeMask
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(352, 192);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancel,
																		  this.ok,
																		  this.checkedListBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TypeMask";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Typemask";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
