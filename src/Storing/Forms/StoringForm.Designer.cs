namespace Storing
{
    partial class StoringForm : KTCommon.Controls.TaskCommonForm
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
            this.panelMain1 = new System.Windows.Forms.Panel();
            this.barcodeEditor = new KTCommon.Controls.BarcodeEditor();
            this.gridView = new KTCommon.Controls.GridView();
            this.splashInputExt = new KTCommon.Controls.SplashInputExt();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelNeedQuantity = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTotalQuantity = new System.Windows.Forms.Label();
            this.labelOnSlot = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxBucketSlot = new System.Windows.Forms.TextBox();
            this.labelTotal = new System.Windows.Forms.Label();
            this.textBoxTotalQuantity = new System.Windows.Forms.TextBox();
            this.labelBucketSlot = new System.Windows.Forms.Label();
            this.labelQuantifier = new System.Windows.Forms.Label();
            this.textBoxQuantifier = new System.Windows.Forms.TextBox();
            this.labelQuantity = new System.Windows.Forms.Label();
            this.textBoxQuantity = new System.Windows.Forms.TextBox();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.textBoxOfferingCode = new System.Windows.Forms.TextBox();
            this.labelOffering = new System.Windows.Forms.Label();
            this.panelMain1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain1
            // 
            this.panelMain1.Controls.Add(this.barcodeEditor);
            this.panelMain1.Controls.Add(this.gridView);
            this.panelMain1.Controls.Add(this.splashInputExt);
            this.panelMain1.Controls.Add(this.textBoxDescription);
            this.panelMain1.Controls.Add(this.labelNeedQuantity);
            this.panelMain1.Controls.Add(this.label6);
            this.panelMain1.Controls.Add(this.label4);
            this.panelMain1.Controls.Add(this.label3);
            this.panelMain1.Controls.Add(this.labelTotalQuantity);
            this.panelMain1.Controls.Add(this.labelOnSlot);
            this.panelMain1.Controls.Add(this.label2);
            this.panelMain1.Controls.Add(this.label1);
            this.panelMain1.Controls.Add(this.textBoxBucketSlot);
            this.panelMain1.Controls.Add(this.labelTotal);
            this.panelMain1.Controls.Add(this.textBoxTotalQuantity);
            this.panelMain1.Controls.Add(this.labelBucketSlot);
            this.panelMain1.Controls.Add(this.labelQuantifier);
            this.panelMain1.Controls.Add(this.textBoxQuantifier);
            this.panelMain1.Controls.Add(this.labelQuantity);
            this.panelMain1.Controls.Add(this.textBoxQuantity);
            this.panelMain1.Controls.Add(this.labelBarcode);
            this.panelMain1.Controls.Add(this.textBoxOfferingCode);
            this.panelMain1.Controls.Add(this.labelOffering);
            this.panelMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain1.Location = new System.Drawing.Point(0, 0);
            this.panelMain1.Name = "panelMain1";
            this.panelMain1.Size = new System.Drawing.Size(638, 431);
            // 
            // barcodeEditor
            // 
            this.barcodeEditor.BackColor = System.Drawing.Color.DodgerBlue;
            this.barcodeEditor.IsTextBoxFocused = false;
            this.barcodeEditor.IsVisible = false;
            this.barcodeEditor.Location = new System.Drawing.Point(177, 177);
            this.barcodeEditor.Name = "barcodeEditor";
            this.barcodeEditor.Size = new System.Drawing.Size(245, 204);
            this.barcodeEditor.TabIndex = 97;
            this.barcodeEditor.Visible = false;
            this.barcodeEditor.OnSave += new KTCommon.Controls.BarcodeEditor.OnSaveEventHandler(this.barcodeEditor_OnSave);
            this.barcodeEditor.OnHide += new KTCommon.Controls.BarcodeEditor.OnHideEventHandler(this.barcodeEditor_OnHide);
            // 
            // gridView
            // 
            this.gridView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.gridView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridView.CurrentControl = null;
            this.gridView.ForeColor = System.Drawing.Color.Yellow;
            this.gridView.HasSearch = false;
            this.gridView.Location = new System.Drawing.Point(8, 177);
            this.gridView.Name = "gridView";
            this.gridView.SearchText = "";
            this.gridView.Size = new System.Drawing.Size(150, 135);
            this.gridView.TabIndex = 81;
            this.gridView.Title = "";
            this.gridView.Visible = false;
            this.gridView.OnHide += new KTCommon.Controls.GridView.OnHideEventHandler(this.gridView_OnHide);
            // 
            // splashInputExt
            // 
            this.splashInputExt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.splashInputExt.Description = "";
            this.splashInputExt.DescriptionLines = ((ushort)(0));
            this.splashInputExt.ForeColor = System.Drawing.Color.Yellow;
            this.splashInputExt.IsCloseOnEnter = false;
            this.splashInputExt.IsVisible = false;
            this.splashInputExt.Location = new System.Drawing.Point(8, 331);
            this.splashInputExt.Name = "splashInputExt";
            this.splashInputExt.Size = new System.Drawing.Size(150, 50);
            this.splashInputExt.TabIndex = 98;
            this.splashInputExt.Title = "Title";
            this.splashInputExt.ValAsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.splashInputExt.ValAsInt = 0;
            this.splashInputExt.ValAsStr = "";
            this.splashInputExt.Visible = false;
            this.splashInputExt.OnValueChanged += new System.EventHandler(this.splashInputExt_OnValueChanged);
            this.splashInputExt.OnHide += new System.EventHandler(this.splashInputExt_OnHide);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AcceptsReturn = true;
            this.textBoxDescription.AcceptsTab = true;
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxDescription.ForeColor = System.Drawing.SystemColors.Highlight;
            this.textBoxDescription.Location = new System.Drawing.Point(3, 164);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(632, 264);
            this.textBoxDescription.TabIndex = 94;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // labelNeedQuantity
            // 
            this.labelNeedQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNeedQuantity.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelNeedQuantity.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelNeedQuantity.ForeColor = System.Drawing.Color.Blue;
            this.labelNeedQuantity.Location = new System.Drawing.Point(258, 92);
            this.labelNeedQuantity.Name = "labelNeedQuantity";
            this.labelNeedQuantity.Size = new System.Drawing.Size(377, 20);
            this.labelNeedQuantity.Text = "0";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(192)))));
            this.label6.Location = new System.Drawing.Point(213, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 20);
            this.label6.Text = "Треб.";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(188, 139);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(10, 16);
            this.label4.Text = "=";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(92, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 16);
            this.label3.Text = "*";
            // 
            // labelTotalQuantity
            // 
            this.labelTotalQuantity.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelTotalQuantity.Location = new System.Drawing.Point(43, 92);
            this.labelTotalQuantity.Name = "labelTotalQuantity";
            this.labelTotalQuantity.Size = new System.Drawing.Size(59, 20);
            this.labelTotalQuantity.Text = "0";
            // 
            // labelOnSlot
            // 
            this.labelOnSlot.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelOnSlot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelOnSlot.Location = new System.Drawing.Point(158, 92);
            this.labelOnSlot.Name = "labelOnSlot";
            this.labelOnSlot.Size = new System.Drawing.Size(49, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(105, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 20);
            this.label2.Text = "На ячейке";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 20);
            this.label1.Text = "Всего";
            // 
            // textBoxBucketSlot
            // 
            this.textBoxBucketSlot.Enabled = false;
            this.textBoxBucketSlot.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxBucketSlot.Location = new System.Drawing.Point(8, 23);
            this.textBoxBucketSlot.Name = "textBoxBucketSlot";
            this.textBoxBucketSlot.ReadOnly = true;
            this.textBoxBucketSlot.Size = new System.Drawing.Size(94, 23);
            this.textBoxBucketSlot.TabIndex = 73;
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTotal.Location = new System.Drawing.Point(204, 117);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(431, 16);
            this.labelTotal.Text = "Всього";
            // 
            // textBoxTotalQuantity
            // 
            this.textBoxTotalQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTotalQuantity.Enabled = false;
            this.textBoxTotalQuantity.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxTotalQuantity.Location = new System.Drawing.Point(204, 135);
            this.textBoxTotalQuantity.Name = "textBoxTotalQuantity";
            this.textBoxTotalQuantity.Size = new System.Drawing.Size(431, 23);
            this.textBoxTotalQuantity.TabIndex = 72;
            this.textBoxTotalQuantity.Text = "1";
            this.textBoxTotalQuantity.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxTotalQuantity_Validating);
            this.textBoxTotalQuantity.TextChanged += new System.EventHandler(this.textBoxTotalQuantity_TextChanged);
            this.textBoxTotalQuantity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // labelBucketSlot
            // 
            this.labelBucketSlot.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelBucketSlot.Location = new System.Drawing.Point(8, 2);
            this.labelBucketSlot.Name = "labelBucketSlot";
            this.labelBucketSlot.Size = new System.Drawing.Size(85, 20);
            this.labelBucketSlot.Text = "Корзина";
            // 
            // labelQuantifier
            // 
            this.labelQuantifier.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelQuantifier.Location = new System.Drawing.Point(105, 117);
            this.labelQuantifier.Name = "labelQuantifier";
            this.labelQuantifier.Size = new System.Drawing.Size(85, 16);
            this.labelQuantifier.Text = "Кількість";
            // 
            // textBoxQuantifier
            // 
            this.textBoxQuantifier.Enabled = false;
            this.textBoxQuantifier.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxQuantifier.Location = new System.Drawing.Point(5, 135);
            this.textBoxQuantifier.Name = "textBoxQuantifier";
            this.textBoxQuantifier.Size = new System.Drawing.Size(85, 23);
            this.textBoxQuantifier.TabIndex = 71;
            this.textBoxQuantifier.Text = "1";
            // 
            // labelQuantity
            // 
            this.labelQuantity.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelQuantity.Location = new System.Drawing.Point(5, 117);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.Size = new System.Drawing.Size(81, 16);
            this.labelQuantity.Text = "Компл.";
            // 
            // textBoxQuantity
            // 
            this.textBoxQuantity.Enabled = false;
            this.textBoxQuantity.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxQuantity.Location = new System.Drawing.Point(106, 135);
            this.textBoxQuantity.Name = "textBoxQuantity";
            this.textBoxQuantity.Size = new System.Drawing.Size(81, 23);
            this.textBoxQuantity.TabIndex = 70;
            this.textBoxQuantity.Text = "1";
            this.textBoxQuantity.TextChanged += new System.EventHandler(this.textBoxQuantity_TextChanged);
            this.textBoxQuantity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // labelBarcode
            // 
            this.labelBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.Location = new System.Drawing.Point(108, 2);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(527, 20);
            this.labelBarcode.Text = "Штрих-код продукту";
            // 
            // textBoxOfferingCode
            // 
            this.textBoxOfferingCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOfferingCode.Enabled = false;
            this.textBoxOfferingCode.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBoxOfferingCode.Location = new System.Drawing.Point(108, 23);
            this.textBoxOfferingCode.Name = "textBoxOfferingCode";
            this.textBoxOfferingCode.Size = new System.Drawing.Size(527, 23);
            this.textBoxOfferingCode.TabIndex = 69;
            this.textBoxOfferingCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // labelOffering
            // 
            this.labelOffering.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOffering.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelOffering.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelOffering.ForeColor = System.Drawing.Color.Maroon;
            this.labelOffering.Location = new System.Drawing.Point(8, 49);
            this.labelOffering.Name = "labelOffering";
            this.labelOffering.Size = new System.Drawing.Size(627, 40);
            // 
            // StoringForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.panelMain1);
            this.Name = "StoringForm";
            this.Text = "На складе";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.Form_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Controls.SetChildIndex(this.panelMain1, 0);
            this.panelMain1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Controls

        private KTCommon.Controls.GridView gridView;

        private System.Windows.Forms.Panel panelMain1;
        private System.Windows.Forms.Label labelNeedQuantity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelTotalQuantity;
        private System.Windows.Forms.Label labelOnSlot;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxBucketSlot;
        /// <summary>
        /// Всього
        /// </summary>
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.TextBox textBoxTotalQuantity;
        private System.Windows.Forms.Label labelBucketSlot;
        /// <summary>
        /// Кількість
        /// </summary>
        private System.Windows.Forms.Label labelQuantifier;
        private System.Windows.Forms.TextBox textBoxQuantifier;
        private System.Windows.Forms.Label labelQuantity;
        private System.Windows.Forms.TextBox textBoxQuantity;
        /// <summary>
        /// Штрих код
        /// </summary>
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.TextBox textBoxOfferingCode;
        /// <summary>
        /// Продукт
        /// </summary>
        private System.Windows.Forms.Label labelOffering;
        private KTCommon.Controls.BarcodeEditor barcodeEditor;
        private KTCommon.Controls.SplashInputExt splashInputExt;
        private System.Windows.Forms.TextBox textBoxDescription;

        #endregion
    }
}
