namespace PelmeZa
{
    partial class ctlTestBench
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlRows = new System.Windows.Forms.FlowLayoutPanel();
            this.btnStart = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pnlRows
            // 
            this.pnlRows.AutoScroll = true;
            this.pnlRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRows.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlRows.Name = "pnlRows";
            this.pnlRows.WrapContents = false;
            // 
            // btnStart
            // 
            this.btnStart.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(530, 30);
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // ctlTestBench
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlRows);
            this.Controls.Add(this.btnStart);
            this.Name = "ctlTestBench";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlRows;
        private System.Windows.Forms.Button btnStart;
    }
}
