namespace Ticker
{
    partial class TickerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tickerLabel = new System.Windows.Forms.Label();
            this.portfolioButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tickerLabel
            // 
            this.tickerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tickerLabel.Location = new System.Drawing.Point(12, 9);
            this.tickerLabel.Name = "tickerLabel";
            this.tickerLabel.Size = new System.Drawing.Size(520, 20);
            this.tickerLabel.TabIndex = 0;
            this.tickerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // portfolioButton
            // 
            this.portfolioButton.Location = new System.Drawing.Point(538, 9);
            this.portfolioButton.Name = "portfolioButton";
            this.portfolioButton.Size = new System.Drawing.Size(65, 20);
            this.portfolioButton.TabIndex = 1;
            this.portfolioButton.Text = "Portfolio";
            this.portfolioButton.UseVisualStyleBackColor = true;
            this.portfolioButton.Click += new System.EventHandler(this.portfolioButton_Click);
            // 
            // TickerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 38);
            this.Controls.Add(this.portfolioButton);
            this.Controls.Add(this.tickerLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TickerForm";
            this.Text = "LANLENOR Stock Ticker";
            this.Load += new System.EventHandler(this.TickerForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label tickerLabel;
        private System.Windows.Forms.Button portfolioButton;
    }
}
