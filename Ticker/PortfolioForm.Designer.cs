namespace Ticker
{
    partial class PortfolioForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortfolioForm));
            this.watchFormDataGridView = new System.Windows.Forms.DataGridView();
            this.tickerDataGridViewLinkColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.lastClosePriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openPriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currentPriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changePriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deleteFromListButton = new System.Windows.Forms.Button();
            this.addToListButton = new System.Windows.Forms.Button();
            this.tickerTextBox = new System.Windows.Forms.TextBox();
            this.newTickerLabel = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.dateLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.watchFormDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // watchFormDataGridView
            // 
            this.watchFormDataGridView.AllowUserToAddRows = false;
            this.watchFormDataGridView.AllowUserToDeleteRows = false;
            this.watchFormDataGridView.AllowUserToResizeColumns = false;
            this.watchFormDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.watchFormDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.watchFormDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.watchFormDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.watchFormDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.watchFormDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tickerDataGridViewLinkColumn,
            this.lastClosePriceDataGridViewTextBoxColumn,
            this.openPriceDataGridViewTextBoxColumn,
            this.currentPriceDataGridViewTextBoxColumn,
            this.changePriceDataGridViewTextBoxColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.watchFormDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.watchFormDataGridView.Location = new System.Drawing.Point(12, 12);
            this.watchFormDataGridView.MultiSelect = false;
            this.watchFormDataGridView.Name = "watchFormDataGridView";
            this.watchFormDataGridView.ReadOnly = true;
            this.watchFormDataGridView.RowHeadersVisible = false;
            this.watchFormDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.watchFormDataGridView.Size = new System.Drawing.Size(430, 231);
            this.watchFormDataGridView.TabIndex = 0;
            this.watchFormDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.watchFormDataGridView_CellFormatting);
            this.watchFormDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.watchFormDataGridView_CellContentClick);
            // 
            // tickerDataGridViewLinkColumn
            // 
            this.tickerDataGridViewLinkColumn.DataPropertyName = "Ticker";
            this.tickerDataGridViewLinkColumn.HeaderText = "Ticker";
            this.tickerDataGridViewLinkColumn.Name = "tickerDataGridViewLinkColumn";
            this.tickerDataGridViewLinkColumn.ReadOnly = true;
            this.tickerDataGridViewLinkColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.tickerDataGridViewLinkColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.tickerDataGridViewLinkColumn.TrackVisitedState = false;
            // 
            // lastClosePriceDataGridViewTextBoxColumn
            // 
            this.lastClosePriceDataGridViewTextBoxColumn.DataPropertyName = "PreviousClosePrice";
            dataGridViewCellStyle3.Format = "C2";
            dataGridViewCellStyle3.NullValue = "0.00";
            this.lastClosePriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.lastClosePriceDataGridViewTextBoxColumn.HeaderText = "Last Close";
            this.lastClosePriceDataGridViewTextBoxColumn.Name = "lastClosePriceDataGridViewTextBoxColumn";
            this.lastClosePriceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // openPriceDataGridViewTextBoxColumn
            // 
            this.openPriceDataGridViewTextBoxColumn.DataPropertyName = "OpenPrice";
            dataGridViewCellStyle4.Format = "C2";
            dataGridViewCellStyle4.NullValue = "0.00";
            this.openPriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.openPriceDataGridViewTextBoxColumn.HeaderText = "Open";
            this.openPriceDataGridViewTextBoxColumn.Name = "openPriceDataGridViewTextBoxColumn";
            this.openPriceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // currentPriceDataGridViewTextBoxColumn
            // 
            this.currentPriceDataGridViewTextBoxColumn.DataPropertyName = "CurrentPrice";
            dataGridViewCellStyle5.Format = "C2";
            dataGridViewCellStyle5.NullValue = "0.00";
            this.currentPriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.currentPriceDataGridViewTextBoxColumn.HeaderText = "Current";
            this.currentPriceDataGridViewTextBoxColumn.Name = "currentPriceDataGridViewTextBoxColumn";
            this.currentPriceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // changePriceDataGridViewTextBoxColumn
            // 
            this.changePriceDataGridViewTextBoxColumn.DataPropertyName = "ChangePrice";
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = "0.00";
            this.changePriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.changePriceDataGridViewTextBoxColumn.HeaderText = "Change";
            this.changePriceDataGridViewTextBoxColumn.Name = "changePriceDataGridViewTextBoxColumn";
            this.changePriceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // deleteFromListButton
            // 
            this.deleteFromListButton.Location = new System.Drawing.Point(184, 249);
            this.deleteFromListButton.Name = "deleteFromListButton";
            this.deleteFromListButton.Size = new System.Drawing.Size(55, 20);
            this.deleteFromListButton.TabIndex = 3;
            this.deleteFromListButton.Text = "Delete";
            this.deleteFromListButton.UseVisualStyleBackColor = true;
            this.deleteFromListButton.Click += new System.EventHandler(this.deleteFromListButton_Click_1);
            // 
            // addToListButton
            // 
            this.addToListButton.Location = new System.Drawing.Point(123, 249);
            this.addToListButton.Name = "addToListButton";
            this.addToListButton.Size = new System.Drawing.Size(55, 20);
            this.addToListButton.TabIndex = 2;
            this.addToListButton.Text = "Add";
            this.addToListButton.UseVisualStyleBackColor = true;
            this.addToListButton.Click += new System.EventHandler(this.addToListButton_Click);
            // 
            // tickerTextBox
            // 
            this.tickerTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tickerTextBox.Location = new System.Drawing.Point(55, 249);
            this.tickerTextBox.MaxLength = 20;
            this.tickerTextBox.Name = "tickerTextBox";
            this.tickerTextBox.Size = new System.Drawing.Size(62, 20);
            this.tickerTextBox.TabIndex = 1;
            this.tickerTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tickerTextBox_KeyDown);
            // 
            // newTickerLabel
            // 
            this.newTickerLabel.AutoSize = true;
            this.newTickerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newTickerLabel.Location = new System.Drawing.Point(12, 253);
            this.newTickerLabel.Name = "newTickerLabel";
            this.newTickerLabel.Size = new System.Drawing.Size(37, 13);
            this.newTickerLabel.TabIndex = 4;
            this.newTickerLabel.Text = "Ticker";
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(387, 249);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(55, 20);
            this.refreshButton.TabIndex = 5;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // dateLabel
            // 
            this.dateLabel.Location = new System.Drawing.Point(281, 249);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(100, 20);
            this.dateLabel.TabIndex = 6;
            this.dateLabel.Text = "Date";
            this.dateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PortfolioForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 275);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.newTickerLabel);
            this.Controls.Add(this.deleteFromListButton);
            this.Controls.Add(this.addToListButton);
            this.Controls.Add(this.tickerTextBox);
            this.Controls.Add(this.watchFormDataGridView);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortfolioForm";
            this.Text = "Portfolio - LANLENOR Stock Ticker";
            this.Load += new System.EventHandler(this.PortfolioForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.watchFormDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView watchFormDataGridView;
        private System.Windows.Forms.Button deleteFromListButton;
        private System.Windows.Forms.Button addToListButton;
        private System.Windows.Forms.TextBox tickerTextBox;
        private System.Windows.Forms.Label newTickerLabel;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.DataGridViewLinkColumn tickerDataGridViewLinkColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastClosePriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn openPriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn currentPriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn changePriceDataGridViewTextBoxColumn;
    }
}
