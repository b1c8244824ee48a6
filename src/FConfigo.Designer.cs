namespace AddOverlayPlugin
{
    partial class FConfigo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfigo));
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btHelp = new System.Windows.Forms.Button();
            this.btActivate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUseOverlay = new System.Windows.Forms.TextBox();
            this.tbOpenOverlay = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUseUnderlay = new System.Windows.Forms.TextBox();
            this.btOpenUnderlay = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbUsePages = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbLoop = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btHelp
            // 
            resources.ApplyResources(this.btHelp, "btHelp");
            this.btHelp.Name = "btHelp";
            this.btHelp.UseVisualStyleBackColor = true;
            this.btHelp.Click += new System.EventHandler(this.btHelp_Click);
            // 
            // btActivate
            // 
            resources.ApplyResources(this.btActivate, "btActivate");
            this.btActivate.Name = "btActivate";
            this.btActivate.UseVisualStyleBackColor = true;
            this.btActivate.Click += new System.EventHandler(this.btActivate_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbUseOverlay
            // 
            resources.ApplyResources(this.tbUseOverlay, "tbUseOverlay");
            this.tbUseOverlay.Name = "tbUseOverlay";
            // 
            // tbOpenOverlay
            // 
            resources.ApplyResources(this.tbOpenOverlay, "tbOpenOverlay");
            this.tbOpenOverlay.Name = "tbOpenOverlay";
            this.tbOpenOverlay.UseVisualStyleBackColor = true;
            this.tbOpenOverlay.Click += new System.EventHandler(this.tbOpenOverlay_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbUseUnderlay
            // 
            resources.ApplyResources(this.tbUseUnderlay, "tbUseUnderlay");
            this.tbUseUnderlay.Name = "tbUseUnderlay";
            // 
            // btOpenUnderlay
            // 
            resources.ApplyResources(this.btOpenUnderlay, "btOpenUnderlay");
            this.btOpenUnderlay.Name = "btOpenUnderlay";
            this.btOpenUnderlay.UseVisualStyleBackColor = true;
            this.btOpenUnderlay.Click += new System.EventHandler(this.btOpenUnderlay_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbUsePages
            // 
            resources.ApplyResources(this.tbUsePages, "tbUsePages");
            this.tbUsePages.Name = "tbUsePages";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbLoop
            // 
            resources.ApplyResources(this.cbLoop, "cbLoop");
            this.cbLoop.Name = "cbLoop";
            this.cbLoop.UseVisualStyleBackColor = true;
            // 
            // FConfigo
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.cbLoop);
            this.Controls.Add(this.btOpenUnderlay);
            this.Controls.Add(this.tbOpenOverlay);
            this.Controls.Add(this.tbUsePages);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbUseUnderlay);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbUseOverlay);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btActivate);
            this.Controls.Add(this.btHelp);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfigo";
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btHelp;
        private System.Windows.Forms.Button btActivate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbUseOverlay;
        private System.Windows.Forms.Button tbOpenOverlay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbUseUnderlay;
        private System.Windows.Forms.Button btOpenUnderlay;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbUsePages;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbLoop;
    }
}
