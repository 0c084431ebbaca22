namespace Melviria.EvriroXML
{
    partial class EvriroSchoonmaak
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel Panel_Audit;
        public System.Windows.Forms.Label Label_AuditText;
        public System.Windows.Forms.Label Label_ReportText;
        public System.Windows.Forms.Panel Panel_Write;
        public System.Windows.Forms.Label Label_WriteText;
        public System.Windows.Forms.Panel Panel_ValidateXML;
        public System.Windows.Forms.Label Label_ValidateXMLText;
        public System.Windows.Forms.Panel Panel_Report;
        public System.Windows.Forms.Label Label_EndText;
        public System.Windows.Forms.Panel Panel_Fill_Delete_NoOption;
        public System.Windows.Forms.Label Label_Fill_Delete_NoOptionText;
        private System.Windows.Forms.Panel Panel_Logo;
        public System.Windows.Forms.Panel Panel_End;
        public System.Windows.Forms.Panel Panel_Messages_Approval;
        private System.Windows.Forms.Button Button_Approval;
        public System.Windows.Forms.TextBox Text_Approval;
        public System.Windows.Forms.Label Label_Approval;
        public System.Windows.Forms.Panel Panel_ToXML;
        public System.Windows.Forms.Label Label_ToXMLText;
        public System.Windows.Forms.Panel Panel_Validate;
        public System.Windows.Forms.Label Label_ValidateText;
        public System.Windows.Forms.RichTextBox Text_Exceptions;
        public System.Windows.Forms.Panel Panel_Update;
        public System.Windows.Forms.Label Label_UpdateTekst;
        public System.Windows.Forms.Panel Panel_Exception;
        public System.Windows.Forms.DataGridView Grid_Person;
        public System.Windows.Forms.Label Label_RetrieveDataTekst;
        public System.Windows.Forms.Panel Panel_PersonSelection;
        public System.Windows.Forms.Label Label_PersonSelectionText;
        public System.Windows.Forms.Panel Panel_RetrieveData;
        public System.Windows.Forms.Panel Panel_Welkom;
        public System.Windows.Forms.Label Label_WelkomsTekst;
        public System.Windows.Forms.Label Label_End;
        public System.Windows.Forms.Label Label_Write;
        public System.Windows.Forms.Label Label_Report;
        public System.Windows.Forms.Label Label_ValidateXML;
        public System.Windows.Forms.Label Label_ToXML;
        public System.Windows.Forms.Label Label_Validate;
        public System.Windows.Forms.Label Label_Audit;
        public System.Windows.Forms.RichTextBox Text_Messages;
        public System.Windows.Forms.Label Label_Fill_Delete_NoOption;
        public System.Windows.Forms.Label Label_RetrieveData;
        public System.Windows.Forms.Label Label_Choice;
        private System.Windows.Forms.Panel Panel_LogoTop;
        private System.Windows.Forms.Panel Panel_Main;
        public System.Windows.Forms.Panel Panel_Choice;
        public System.Windows.Forms.Label Label_DragAndDrop;
        public System.Windows.Forms.Label Label_DragAndDropText;
        public System.Windows.Forms.ComboBox DeclarationChoice;
        public System.Windows.Forms.Label Label_ChoiceText;
        public System.Windows.Forms.Panel Panel_Messages;
        public System.Windows.Forms.Label Label_Update;
        private System.Windows.Forms.Panel Panel_Legend;
        public System.Windows.Forms.Label Label_Welkom;
        private System.Windows.Forms.Panel Panel_Navigation;
        public System.Windows.Forms.Label Label_PersonSelectionText1;
        public System.Windows.Forms.Label Label_ChoiceText1;
        public System.Windows.Forms.Panel Panel_PersonSelectionChoice;
        public System.Windows.Forms.Label Label_PersonSelectionChoiceText;
        public System.Windows.Forms.Label Label_PersonSelectionChoiceText1;
        public System.Windows.Forms.ComboBox PersionSelectionChoice;
        public System.Windows.Forms.Label Label_EndText1;
        public System.Windows.Forms.Label Label_WriteText1;
        public System.Windows.Forms.Label Label_ReportText1;
        public System.Windows.Forms.Label Label_ValidateXMLText1;
        public System.Windows.Forms.Label Label_ToXMLText1;
        public System.Windows.Forms.Label Label_ValidateText1;
        public System.Windows.Forms.Label Label_AuditText1;
        public System.Windows.Forms.Label Label_RetrieveDataTekst1;
        public System.Windows.Forms.Label Label_UpdateTekst1;
        public System.Windows.Forms.Label Label_WelkomsTekst1;
        public System.Windows.Forms.Label Label_Import;
        public System.Windows.Forms.Label Label_ImportText;
        public System.Windows.Forms.Button Button_ImportBrowse;
        public System.Windows.Forms.Button Button_Import;
        private System.Windows.Forms.PictureBox ProgressBar_Welkom;
        private System.Windows.Forms.PictureBox ProgressBar_Update;
        private System.Windows.Forms.PictureBox ProgressBar_RetrieveData;
        private System.Windows.Forms.PictureBox ProgressBar_Audit;
        private System.Windows.Forms.PictureBox ProgressBar_Fill_Delete_NoOptions;
        private System.Windows.Forms.PictureBox ProgressBar_ToXML;
        private System.Windows.Forms.PictureBox ProgressBar_Validate;
        private System.Windows.Forms.PictureBox ProrgessBar_Write;
        private System.Windows.Forms.PictureBox ProgressBar_ValidateXML;
        private System.Windows.Forms.PictureBox ProgressBar_Report;
        public System.Windows.Forms.Label Label_Fill_Delete_NoOptionText1;
        public System.Windows.Forms.Button Button_Prev;
        public System.Windows.Forms.Button Button_Next;
        public System.Windows.Forms.Button Button_Cancel;
        public System.Windows.Forms.Button Button_SaveExceptions;
        public System.Windows.Forms.CheckBox CheckOpenSaveFolder;
        public System.Windows.Forms.CheckBox CheckSaveMessages;
        public System.Windows.Forms.Button Button_SaveMessages;
        private System.Windows.Forms.ContextMenuStrip contextMenuPersonSelection;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SelectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_DeselectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SelectInv;
        public System.Windows.Forms.Panel Panel_Support;
        public System.Windows.Forms.Label Schoonmaak_SaveQueries;
        public System.Windows.Forms.Label Schoonmaak_UpdateStatusStoG;
        public System.Windows.Forms.Label Schoonmaak_UpdateStatusGtoN;
        public System.Windows.Forms.Label Schoonmaak_UpdateStatusStoN;
        public System.Windows.Forms.Label Schoonmaak_GenerateUnlockCode;
        public System.Windows.Forms.Panel Panel_ReportGenerator;
        public System.Windows.Forms.Label Label_ReportGeneratorText1;
        public System.Windows.Forms.Label Label_ReportGeneratorText;
        public System.Windows.Forms.Button Button_Generate;
        public System.Windows.Forms.ListBox ReportList;
        public System.Windows.Forms.Label Schoonmaak_RemoveLastDeclaration;
        public System.Windows.Forms.Label Label_LogoText;
        public System.Windows.Forms.Label Label_NoFunction;
        public System.Windows.Forms.CheckBox chkOpenExcel;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvriroSchoonmaak));
            this.Panel_Audit = new System.Windows.Forms.Panel();
            this.ProgressBar_Audit = new System.Windows.Forms.PictureBox();
            this.Label_AuditText1 = new System.Windows.Forms.Label();
            this.Label_AuditText = new System.Windows.Forms.Label();
            this.Label_ReportText = new System.Windows.Forms.Label();
            this.Panel_Write = new System.Windows.Forms.Panel();
            this.ProrgessBar_Write = new System.Windows.Forms.PictureBox();
            this.Label_WriteText1 = new System.Windows.Forms.Label();
            this.Label_WriteText = new System.Windows.Forms.Label();
            this.Panel_ValidateXML = new System.Windows.Forms.Panel();
            this.ProgressBar_ValidateXML = new System.Windows.Forms.PictureBox();
            this.Label_ValidateXMLText1 = new System.Windows.Forms.Label();
            this.Label_ValidateXMLText = new System.Windows.Forms.Label();
            this.Panel_Report = new System.Windows.Forms.Panel();
            this.ProgressBar_Report = new System.Windows.Forms.PictureBox();
            this.Label_ReportText1 = new System.Windows.Forms.Label();
            this.Label_EndText = new System.Windows.Forms.Label();
            this.Panel_Fill_Delete_NoOption = new System.Windows.Forms.Panel();
            this.Label_Fill_Delete_NoOptionText1 = new System.Windows.Forms.Label();
            this.ProgressBar_Fill_Delete_NoOptions = new System.Windows.Forms.PictureBox();
            this.Label_Fill_Delete_NoOptionText = new System.Windows.Forms.Label();
            this.Panel_Logo = new System.Windows.Forms.Panel();
            this.Label_LogoText = new System.Windows.Forms.Label();
            this.Panel_End = new System.Windows.Forms.Panel();
            this.chkOpenExcel = new System.Windows.Forms.CheckBox();
            this.CheckOpenSaveFolder = new System.Windows.Forms.CheckBox();
            this.CheckSaveMessages = new System.Windows.Forms.CheckBox();
            this.Label_EndText1 = new System.Windows.Forms.Label();
            this.Panel_Messages_Approval = new System.Windows.Forms.Panel();
            this.Button_Approval = new System.Windows.Forms.Button();
            this.Text_Approval = new System.Windows.Forms.TextBox();
            this.Label_Approval = new System.Windows.Forms.Label();
            this.Panel_ToXML = new System.Windows.Forms.Panel();
            this.ProgressBar_ToXML = new System.Windows.Forms.PictureBox();
            this.Label_ToXMLText1 = new System.Windows.Forms.Label();
            this.Label_ToXMLText = new System.Windows.Forms.Label();
            this.Panel_Validate = new System.Windows.Forms.Panel();
            this.ProgressBar_Validate = new System.Windows.Forms.PictureBox();
            this.Label_ValidateText1 = new System.Windows.Forms.Label();
            this.Label_ValidateText = new System.Windows.Forms.Label();
            this.Text_Exceptions = new System.Windows.Forms.RichTextBox();
            this.Panel_Update = new System.Windows.Forms.Panel();
            this.ProgressBar_Update = new System.Windows.Forms.PictureBox();
            this.Label_UpdateTekst1 = new System.Windows.Forms.Label();
            this.Label_UpdateTekst = new System.Windows.Forms.Label();
            this.Panel_Exception = new System.Windows.Forms.Panel();
            this.Button_SaveExceptions = new System.Windows.Forms.Button();
            this.Grid_Person = new System.Windows.Forms.DataGridView();
            this.contextMenuPersonSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItem_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_DeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SelectInv = new System.Windows.Forms.ToolStripMenuItem();
            this.Label_RetrieveDataTekst = new System.Windows.Forms.Label();
            this.Panel_PersonSelection = new System.Windows.Forms.Panel();
            this.Label_PersonSelectionText = new System.Windows.Forms.Label();
            this.Label_PersonSelectionText1 = new System.Windows.Forms.Label();
            this.Panel_RetrieveData = new System.Windows.Forms.Panel();
            this.ProgressBar_RetrieveData = new System.Windows.Forms.PictureBox();
            this.Label_RetrieveDataTekst1 = new System.Windows.Forms.Label();
            this.Panel_Welkom = new System.Windows.Forms.Panel();
            this.ProgressBar_Welkom = new System.Windows.Forms.PictureBox();
            this.Label_WelkomsTekst1 = new System.Windows.Forms.Label();
            this.Label_WelkomsTekst = new System.Windows.Forms.Label();
            this.Label_End = new System.Windows.Forms.Label();
            this.Label_Write = new System.Windows.Forms.Label();
            this.Label_Report = new System.Windows.Forms.Label();
            this.Label_ValidateXML = new System.Windows.Forms.Label();
            this.Label_ToXML = new System.Windows.Forms.Label();
            this.Label_Validate = new System.Windows.Forms.Label();
            this.Label_Audit = new System.Windows.Forms.Label();
            this.Text_Messages = new System.Windows.Forms.RichTextBox();
            this.Label_Fill_Delete_NoOption = new System.Windows.Forms.Label();
            this.Label_RetrieveData = new System.Windows.Forms.Label();
            this.Label_Choice = new System.Windows.Forms.Label();
            this.Panel_LogoTop = new System.Windows.Forms.Panel();
            this.Panel_Main = new System.Windows.Forms.Panel();
            this.Panel_ReportGenerator = new System.Windows.Forms.Panel();
            this.Button_Generate = new System.Windows.Forms.Button();
            this.ReportList = new System.Windows.Forms.ListBox();
            this.Label_ReportGeneratorText1 = new System.Windows.Forms.Label();
            this.Label_ReportGeneratorText = new System.Windows.Forms.Label();
            this.Panel_Support = new System.Windows.Forms.Panel();
            this.Schoonmaak_RemoveLastDeclaration = new System.Windows.Forms.Label();
            this.Schoonmaak_GenerateUnlockCode = new System.Windows.Forms.Label();
            this.Schoonmaak_UpdateStatusGtoN = new System.Windows.Forms.Label();
            this.Schoonmaak_UpdateStatusStoN = new System.Windows.Forms.Label();
            this.Schoonmaak_UpdateStatusStoG = new System.Windows.Forms.Label();
            this.Schoonmaak_SaveQueries = new System.Windows.Forms.Label();
            this.Panel_Messages = new System.Windows.Forms.Panel();
            this.Button_SaveMessages = new System.Windows.Forms.Button();
            this.Panel_Choice = new System.Windows.Forms.Panel();
            this.Button_ImportBrowse = new System.Windows.Forms.Button();
            this.Button_Import = new System.Windows.Forms.Button();
            this.Label_Import = new System.Windows.Forms.Label();
            this.Label_ImportText = new System.Windows.Forms.Label();
            this.Label_ChoiceText1 = new System.Windows.Forms.Label();
            this.Label_DragAndDrop = new System.Windows.Forms.Label();
            this.Label_DragAndDropText = new System.Windows.Forms.Label();
            this.DeclarationChoice = new System.Windows.Forms.ComboBox();
            this.Label_ChoiceText = new System.Windows.Forms.Label();
            this.Panel_PersonSelectionChoice = new System.Windows.Forms.Panel();
            this.PersionSelectionChoice = new System.Windows.Forms.ComboBox();
            this.Label_PersonSelectionChoiceText1 = new System.Windows.Forms.Label();
            this.Label_PersonSelectionChoiceText = new System.Windows.Forms.Label();
            this.Label_Update = new System.Windows.Forms.Label();
            this.Panel_Legend = new System.Windows.Forms.Panel();
            this.Label_NoFunction = new System.Windows.Forms.Label();
            this.Label_Welkom = new System.Windows.Forms.Label();
            this.Panel_Navigation = new System.Windows.Forms.Panel();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.Button_Prev = new System.Windows.Forms.Button();
            this.Button_Next = new System.Windows.Forms.Button();
            this.Panel_Audit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Audit)).BeginInit();
            this.Panel_Write.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProrgessBar_Write)).BeginInit();
            this.Panel_ValidateXML.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_ValidateXML)).BeginInit();
            this.Panel_Report.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Report)).BeginInit();
            this.Panel_Fill_Delete_NoOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Fill_Delete_NoOptions)).BeginInit();
            this.Panel_Logo.SuspendLayout();
            this.Panel_End.SuspendLayout();
            this.Panel_Messages_Approval.SuspendLayout();
            this.Panel_ToXML.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_ToXML)).BeginInit();
            this.Panel_Validate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Validate)).BeginInit();
            this.Panel_Update.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Update)).BeginInit();
            this.Panel_Exception.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Person)).BeginInit();
            this.contextMenuPersonSelection.SuspendLayout();
            this.Panel_PersonSelection.SuspendLayout();
            this.Panel_RetrieveData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_RetrieveData)).BeginInit();
            this.Panel_Welkom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Welkom)).BeginInit();
            this.Panel_Main.SuspendLayout();
            this.Panel_ReportGenerator.SuspendLayout();
            this.Panel_Support.SuspendLayout();
            this.Panel_Messages.SuspendLayout();
            this.Panel_Choice.SuspendLayout();
            this.Panel_PersonSelectionChoice.SuspendLayout();
            this.Panel_Legend.SuspendLayout();
            this.Panel_Navigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Audit
            // 
            this.Panel_Audit.BackColor = System.Drawing.Color.White;
            this.Panel_Audit.Controls.Add(this.ProgressBar_Audit);
            this.Panel_Audit.Controls.Add(this.Label_AuditText1);
            this.Panel_Audit.Controls.Add(this.Label_AuditText);
            this.Panel_Audit.Location = new System.Drawing.Point(236, 122);
            this.Panel_Audit.Name = "Panel_Audit";
            this.Panel_Audit.Size = new System.Drawing.Size(30, 32);
            this.Panel_Audit.TabIndex = 5;
            // 
            // ProgressBar_Audit
            // 
            this.ProgressBar_Audit.Image = global::Interface.Images.Bar;
            this.ProgressBar_Audit.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Audit.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Audit.Name = "ProgressBar_Audit";
            this.ProgressBar_Audit.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Audit.TabIndex = 3;
            this.ProgressBar_Audit.TabStop = false;
            // 
            // Label_AuditText1
            // 
            this.Label_AuditText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_AuditText1.Location = new System.Drawing.Point(27, 58);
            this.Label_AuditText1.Name = "Label_AuditText1";
            this.Label_AuditText1.Size = new System.Drawing.Size(450, 122);
            this.Label_AuditText1.TabIndex = 1;
            this.Label_AuditText1.Text = resources.GetString("Label_AuditText1.Text");
            // 
            // Label_AuditText
            // 
            this.Label_AuditText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_AuditText.Location = new System.Drawing.Point(27, 29);
            this.Label_AuditText.Name = "Label_AuditText";
            this.Label_AuditText.Size = new System.Drawing.Size(450, 24);
            this.Label_AuditText.TabIndex = 0;
            this.Label_AuditText.Text = resources.GetString("Label_AuditText.Text");
            // 
            // Label_ReportText
            // 
            this.Label_ReportText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ReportText.Location = new System.Drawing.Point(27, 29);
            this.Label_ReportText.Name = "Label_ReportText";
            this.Label_ReportText.Size = new System.Drawing.Size(450, 24);
            this.Label_ReportText.TabIndex = 0;
            this.Label_ReportText.Text = "Rapportage samenstellen,";
            // 
            // Panel_Write
            // 
            this.Panel_Write.BackColor = System.Drawing.Color.White;
            this.Panel_Write.Controls.Add(this.ProrgessBar_Write);
            this.Panel_Write.Controls.Add(this.Label_WriteText1);
            this.Panel_Write.Controls.Add(this.Label_WriteText);
            this.Panel_Write.Location = new System.Drawing.Point(272, 122);
            this.Panel_Write.Name = "Panel_Write";
            this.Panel_Write.Size = new System.Drawing.Size(30, 32);
            this.Panel_Write.TabIndex = 6;
            // 
            // ProrgessBar_Write
            // 
            this.ProrgessBar_Write.Image = global::Interface.Images.Bar;
            this.ProrgessBar_Write.Location = new System.Drawing.Point(169, 173);
            this.ProrgessBar_Write.Margin = new System.Windows.Forms.Padding(2);
            this.ProrgessBar_Write.Name = "ProrgessBar_Write";
            this.ProrgessBar_Write.Size = new System.Drawing.Size(164, 18);
            this.ProrgessBar_Write.TabIndex = 3;
            this.ProrgessBar_Write.TabStop = false;
            // 
            // Label_WriteText1
            // 
            this.Label_WriteText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_WriteText1.Location = new System.Drawing.Point(27, 58);
            this.Label_WriteText1.Name = "Label_WriteText1";
            this.Label_WriteText1.Size = new System.Drawing.Size(450, 122);
            this.Label_WriteText1.TabIndex = 1;
            this.Label_WriteText1.Text = resources.GetString("Label_WriteText1.Text");
            // 
            // Label_WriteText
            // 
            this.Label_WriteText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_WriteText.Location = new System.Drawing.Point(27, 29);
            this.Label_WriteText.Name = "Label_WriteText";
            this.Label_WriteText.Size = new System.Drawing.Size(450, 24);
            this.Label_WriteText.TabIndex = 0;
            this.Label_WriteText.Text = "Gegevens opslaan,";
            // 
            // Panel_ValidateXML
            // 
            this.Panel_ValidateXML.BackColor = System.Drawing.Color.White;
            this.Panel_ValidateXML.Controls.Add(this.ProgressBar_ValidateXML);
            this.Panel_ValidateXML.Controls.Add(this.Label_ValidateXMLText1);
            this.Panel_ValidateXML.Controls.Add(this.Label_ValidateXMLText);
            this.Panel_ValidateXML.Location = new System.Drawing.Point(236, 251);
            this.Panel_ValidateXML.Name = "Panel_ValidateXML";
            this.Panel_ValidateXML.Size = new System.Drawing.Size(30, 32);
            this.Panel_ValidateXML.TabIndex = 15;
            // 
            // ProgressBar_ValidateXML
            // 
            this.ProgressBar_ValidateXML.Image = global::Interface.Images.Bar;
            this.ProgressBar_ValidateXML.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_ValidateXML.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_ValidateXML.Name = "ProgressBar_ValidateXML";
            this.ProgressBar_ValidateXML.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_ValidateXML.TabIndex = 3;
            this.ProgressBar_ValidateXML.TabStop = false;
            // 
            // Label_ValidateXMLText1
            // 
            this.Label_ValidateXMLText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ValidateXMLText1.Location = new System.Drawing.Point(27, 58);
            this.Label_ValidateXMLText1.Name = "Label_ValidateXMLText1";
            this.Label_ValidateXMLText1.Size = new System.Drawing.Size(450, 49);
            this.Label_ValidateXMLText1.TabIndex = 1;
            this.Label_ValidateXMLText1.Text = "De wizard is bezig met het valideren van de XML-file\r\n\r\nEen moment A.U.B.\r\n\r\n";
            // 
            // Label_ValidateXMLText
            // 
            this.Label_ValidateXMLText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ValidateXMLText.Location = new System.Drawing.Point(27, 29);
            this.Label_ValidateXMLText.Name = "Label_ValidateXMLText";
            this.Label_ValidateXMLText.Size = new System.Drawing.Size(450, 24);
            this.Label_ValidateXMLText.TabIndex = 0;
            this.Label_ValidateXMLText.Text = "XML-file valideren,";
            // 
            // Panel_Report
            // 
            this.Panel_Report.BackColor = System.Drawing.Color.White;
            this.Panel_Report.Controls.Add(this.ProgressBar_Report);
            this.Panel_Report.Controls.Add(this.Label_ReportText1);
            this.Panel_Report.Controls.Add(this.Label_ReportText);
            this.Panel_Report.Location = new System.Drawing.Point(272, 81);
            this.Panel_Report.Name = "Panel_Report";
            this.Panel_Report.Size = new System.Drawing.Size(30, 32);
            this.Panel_Report.TabIndex = 2;
            // 
            // ProgressBar_Report
            // 
            this.ProgressBar_Report.Image = global::Interface.Images.Bar;
            this.ProgressBar_Report.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Report.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Report.Name = "ProgressBar_Report";
            this.ProgressBar_Report.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Report.TabIndex = 3;
            this.ProgressBar_Report.TabStop = false;
            // 
            // Label_ReportText1
            // 
            this.Label_ReportText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ReportText1.Location = new System.Drawing.Point(27, 58);
            this.Label_ReportText1.Name = "Label_ReportText1";
            this.Label_ReportText1.Size = new System.Drawing.Size(450, 122);
            this.Label_ReportText1.TabIndex = 1;
            this.Label_ReportText1.Text = "De wizard is bezig met het samenstellen van de rapportage,\r\nna dat het rapport g" +
                "etoond is, kunt verder gaan door op de\r\nvolgende knop te kliken.\r\n\r\nEen moment A." +
                "U.B.\r\n\r\n";
            // 
            // Label_EndText
            // 
            this.Label_EndText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_EndText.Location = new System.Drawing.Point(27, 29);
            this.Label_EndText.Name = "Label_EndText";
            this.Label_EndText.Size = new System.Drawing.Size(450, 24);
            this.Label_EndText.TabIndex = 0;
            this.Label_EndText.Text = resources.GetString("Label_EndText.Text");
            // 
            // Panel_Fill_Delete_NoOption
            // 
            this.Panel_Fill_Delete_NoOption.BackColor = System.Drawing.Color.White;
            this.Panel_Fill_Delete_NoOption.Controls.Add(this.Label_Fill_Delete_NoOptionText1);
            this.Panel_Fill_Delete_NoOption.Controls.Add(this.ProgressBar_Fill_Delete_NoOptions);
            this.Panel_Fill_Delete_NoOption.Controls.Add(this.Label_Fill_Delete_NoOptionText);
            this.Panel_Fill_Delete_NoOption.Location = new System.Drawing.Point(236, 81);
            this.Panel_Fill_Delete_NoOption.Name = "Panel_Fill_Delete_NoOption";
            this.Panel_Fill_Delete_NoOption.Size = new System.Drawing.Size(30, 32);
            this.Panel_Fill_Delete_NoOption.TabIndex = 1;
            // 
            // Label_Fill_Delete_NoOptionText1
            // 
            this.Label_Fill_Delete_NoOptionText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Fill_Delete_NoOptionText1.Location = new System.Drawing.Point(27, 58);
            this.Label_Fill_Delete_NoOptionText1.Name = "Label_Fill_Delete_NoOptionText1";
            this.Label_Fill_Delete_NoOptionText1.Size = new System.Drawing.Size(450, 24);
            this.Label_Fill_Delete_NoOptionText1.TabIndex = 1;
            this.Label_Fill_Delete_NoOptionText1.Text = "Invullen, Aanvullen, Verwijderen";
            // 
            // ProgressBar_Fill_Delete_NoOptions
            // 
            this.ProgressBar_Fill_Delete_NoOptions.Image = global::Interface.Images.Bar;
            this.ProgressBar_Fill_Delete_NoOptions.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Fill_Delete_NoOptions.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Fill_Delete_NoOptions.Name = "ProgressBar_Fill_Delete_NoOptions";
            this.ProgressBar_Fill_Delete_NoOptions.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Fill_Delete_NoOptions.TabIndex = 3;
            this.ProgressBar_Fill_Delete_NoOptions.TabStop = false;
            // 
            // Label_Fill_Delete_NoOptionText
            // 
            this.Label_Fill_Delete_NoOptionText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Fill_Delete_NoOptionText.Location = new System.Drawing.Point(27, 29);
            this.Label_Fill_Delete_NoOptionText.Name = "Label_Fill_Delete_NoOptionText";
            this.Label_Fill_Delete_NoOptionText.Size = new System.Drawing.Size(450, 24);
            this.Label_Fill_Delete_NoOptionText.TabIndex = 0;
            this.Label_Fill_Delete_NoOptionText.Text = "Invullen, Aanvullen, Verwijderen";
            // 
            // Panel_Logo
            // 
            this.Panel_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Panel_Logo.BackColor = System.Drawing.Color.Transparent;
            this.Panel_Logo.BackgroundImage = Interface.Images.Top;
            this.Panel_Logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel_Logo.Controls.Add(this.Label_LogoText);
            this.Panel_Logo.Location = new System.Drawing.Point(0, 0);
            this.Panel_Logo.Margin = new System.Windows.Forms.Padding(2);
            this.Panel_Logo.Name = "Panel_Logo";
            this.Panel_Logo.Size = new System.Drawing.Size(526, 53);
            this.Panel_Logo.TabIndex = 0;
            // 
            // Label_LogoText
            // 
            this.Label_LogoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Label_LogoText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_LogoText.ForeColor = System.Drawing.Color.Gray;
            this.Label_LogoText.Location = new System.Drawing.Point(5, 7);
            this.Label_LogoText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label_LogoText.Name = "Label_LogoText";
            this.Label_LogoText.Size = new System.Drawing.Size(516, 23);
            this.Label_LogoText.TabIndex = 0;
            this.Label_LogoText.Text = "Evriro Schoonmaak";
            this.Label_LogoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Label_LogoText.DoubleClick += new System.EventHandler(this.Label_LogoText_DoubleClick);
            // 
            // Panel_End
            // 
            this.Panel_End.BackColor = System.Drawing.Color.White;
            this.Panel_End.Controls.Add(this.chkOpenExcel);
            this.Panel_End.Controls.Add(this.CheckOpenSaveFolder);
            this.Panel_End.Controls.Add(this.CheckSaveMessages);
            this.Panel_End.Controls.Add(this.Label_EndText1);
            this.Panel_End.Controls.Add(this.Label_EndText);
            this.Panel_End.Location = new System.Drawing.Point(272, 165);
            this.Panel_End.Name = "Panel_End";
            this.Panel_End.Size = new System.Drawing.Size(30, 32);
            this.Panel_End.TabIndex = 9;
            // 
            // chkOpenExcel
            // 
            this.chkOpenExcel.AutoSize = true;
            this.chkOpenExcel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOpenExcel.Location = new System.Drawing.Point(29, 226);
            this.chkOpenExcel.Margin = new System.Windows.Forms.Padding(2);
            this.chkOpenExcel.Name = "chkOpenExcel";
            this.chkOpenExcel.Size = new System.Drawing.Size(130, 18);
            this.chkOpenExcel.TabIndex = 4;
            this.chkOpenExcel.Text = "Open rapport in Excel";
            this.chkOpenExcel.UseVisualStyleBackColor = true;
            // 
            // CheckOpenSaveFolder
            // 
            this.CheckOpenSaveFolder.AutoSize = true;
            this.CheckOpenSaveFolder.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckOpenSaveFolder.Location = new System.Drawing.Point(29, 207);
            this.CheckOpenSaveFolder.Margin = new System.Windows.Forms.Padding(2);
            this.CheckOpenSaveFolder.Name = "CheckOpenSaveFolder";
            this.CheckOpenSaveFolder.Size = new System.Drawing.Size(121, 18);
            this.CheckOpenSaveFolder.TabIndex = 3;
            this.CheckOpenSaveFolder.Text = "Open opslag locatie";
            this.CheckOpenSaveFolder.UseVisualStyleBackColor = true;
            // 
            // CheckSaveMessages
            // 
            this.CheckSaveMessages.AutoSize = true;
            this.CheckSaveMessages.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSaveMessages.Location = new System.Drawing.Point(29, 188);
            this.CheckSaveMessages.Margin = new System.Windows.Forms.Padding(2);
            this.CheckSaveMessages.Name = "CheckSaveMessages";
            this.CheckSaveMessages.Size = new System.Drawing.Size(115, 18);
            this.CheckSaveMessages.TabIndex = 2;
            this.CheckSaveMessages.Text = "Meldingen opslaan";
            this.CheckSaveMessages.UseVisualStyleBackColor = true;
            // 
            // Label_EndText1
            // 
            this.Label_EndText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_EndText1.Location = new System.Drawing.Point(27, 58);
            this.Label_EndText1.Name = "Label_EndText1";
            this.Label_EndText1.Size = new System.Drawing.Size(450, 122);
            this.Label_EndText1.TabIndex = 1;
            this.Label_EndText1.Text = resources.GetString("Label_EndText1.Text");
            // 
            // Panel_Messages_Approval
            // 
            this.Panel_Messages_Approval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_Messages_Approval.BackColor = System.Drawing.Color.White;
            this.Panel_Messages_Approval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_Messages_Approval.Controls.Add(this.Button_Approval);
            this.Panel_Messages_Approval.Controls.Add(this.Text_Approval);
            this.Panel_Messages_Approval.Controls.Add(this.Label_Approval);
            this.Panel_Messages_Approval.Location = new System.Drawing.Point(27, -96);
            this.Panel_Messages_Approval.Name = "Panel_Messages_Approval";
            this.Panel_Messages_Approval.Size = new System.Drawing.Size(0, 106);
            this.Panel_Messages_Approval.TabIndex = 0;
            // 
            // Button_Approval
            // 
            this.Button_Approval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Approval.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Approval.Location = new System.Drawing.Point(-92, 80);
            this.Button_Approval.Name = "Button_Approval";
            this.Button_Approval.Size = new System.Drawing.Size(89, 21);
            this.Button_Approval.TabIndex = 2;
            this.Button_Approval.Text = "De-&Blokkeren";
            this.Button_Approval.UseVisualStyleBackColor = true;
            this.Button_Approval.Click += new System.EventHandler(this.Button_Approval_Click);
            // 
            // Text_Approval
            // 
            this.Text_Approval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Text_Approval.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text_Approval.Location = new System.Drawing.Point(-182, 81);
            this.Text_Approval.Name = "Text_Approval";
            this.Text_Approval.Size = new System.Drawing.Size(89, 19);
            this.Text_Approval.TabIndex = 1;
            // 
            // Label_Approval
            // 
            this.Label_Approval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Label_Approval.BackColor = System.Drawing.Color.White;
            this.Label_Approval.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Approval.Location = new System.Drawing.Point(0, 1);
            this.Label_Approval.Name = "Label_Approval";
            this.Label_Approval.Size = new System.Drawing.Size(2, 77);
            this.Label_Approval.TabIndex = 0;
            this.Label_Approval.Text = resources.GetString("Label_Approval.Text");
            // 
            // Panel_ToXML
            // 
            this.Panel_ToXML.BackColor = System.Drawing.Color.White;
            this.Panel_ToXML.Controls.Add(this.ProgressBar_ToXML);
            this.Panel_ToXML.Controls.Add(this.Label_ToXMLText1);
            this.Panel_ToXML.Controls.Add(this.Label_ToXMLText);
            this.Panel_ToXML.Location = new System.Drawing.Point(236, 208);
            this.Panel_ToXML.Name = "Panel_ToXML";
            this.Panel_ToXML.Size = new System.Drawing.Size(30, 32);
            this.Panel_ToXML.TabIndex = 12;
            // 
            // ProgressBar_ToXML
            // 
            this.ProgressBar_ToXML.Image = global::Interface.Images.Bar;
            this.ProgressBar_ToXML.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_ToXML.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_ToXML.Name = "ProgressBar_ToXML";
            this.ProgressBar_ToXML.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_ToXML.TabIndex = 3;
            this.ProgressBar_ToXML.TabStop = false;
            // 
            // Label_ToXMLText1
            // 
            this.Label_ToXMLText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ToXMLText1.Location = new System.Drawing.Point(27, 58);
            this.Label_ToXMLText1.Name = "Label_ToXMLText1";
            this.Label_ToXMLText1.Size = new System.Drawing.Size(450, 98);
            this.Label_ToXMLText1.TabIndex = 1;
            this.Label_ToXMLText1.Text = "De wizard is bezig met het aanmaken van de XML-file,\r\ndit is de file die u moet " +
                "versturen naar Evriro.\r\n\r\nHierin zitten alle benodigde gegevens om aangifte " +
                "doen.\r\n\r\nEen moment A.U.B.\r\n";
            // 
            // Label_ToXMLText
            // 
            this.Label_ToXMLText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ToXMLText.Location = new System.Drawing.Point(27, 29);
            this.Label_ToXMLText.Name = "Label_ToXMLText";
            this.Label_ToXMLText.Size = new System.Drawing.Size(450, 24);
            this.Label_ToXMLText.TabIndex = 0;
            this.Label_ToXMLText.Text = "XML-file aanmaken,\r\n\r\n";
            // 
            // Panel_Validate
            // 
            this.Panel_Validate.BackColor = System.Drawing.Color.White;
            this.Panel_Validate.Controls.Add(this.ProgressBar_Validate);
            this.Panel_Validate.Controls.Add(this.Label_ValidateText1);
            this.Panel_Validate.Controls.Add(this.Label_ValidateText);
            this.Panel_Validate.Location = new System.Drawing.Point(236, 165);
            this.Panel_Validate.Name = "Panel_Validate";
            this.Panel_Validate.Size = new System.Drawing.Size(30, 32);
            this.Panel_Validate.TabIndex = 8;
            // 
            // ProgressBar_Validate
            // 
            this.ProgressBar_Validate.Image = global::Interface.Images.Bar;
            this.ProgressBar_Validate.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Validate.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Validate.Name = "ProgressBar_Validate";
            this.ProgressBar_Validate.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Validate.TabIndex = 3;
            this.ProgressBar_Validate.TabStop = false;
            // 
            // Label_ValidateText1
            // 
            this.Label_ValidateText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ValidateText1.Location = new System.Drawing.Point(27, 58);
            this.Label_ValidateText1.Name = "Label_ValidateText1";
            this.Label_ValidateText1.Size = new System.Drawing.Size(450, 122);
            this.Label_ValidateText1.TabIndex = 1;
            this.Label_ValidateText1.Text = resources.GetString("Label_ValidateText1.Text");
            // 
            // Label_ValidateText
            // 
            this.Label_ValidateText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ValidateText.Location = new System.Drawing.Point(27, 29);
            this.Label_ValidateText.Name = "Label_ValidateText";
            this.Label_ValidateText.Size = new System.Drawing.Size(450, 24);
            this.Label_ValidateText.TabIndex = 0;
            this.Label_ValidateText.Text = "Valideren,\r\n\r\n";
            // 
            // Text_Exceptions
            // 
            this.Text_Exceptions.AcceptsTab = true;
            this.Text_Exceptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Text_Exceptions.BackColor = System.Drawing.Color.White;
            this.Text_Exceptions.HideSelection = false;
            this.Text_Exceptions.Location = new System.Drawing.Point(27, 29);
            this.Text_Exceptions.Name = "Text_Exceptions";
            this.Text_Exceptions.ReadOnly = true;
            this.Text_Exceptions.Size = new System.Drawing.Size(1, 1);
            this.Text_Exceptions.TabIndex = 1;
            this.Text_Exceptions.Text = "";
            // 
            // Panel_Update
            // 
            this.Panel_Update.BackColor = System.Drawing.Color.White;
            this.Panel_Update.Controls.Add(this.ProgressBar_Update);
            this.Panel_Update.Controls.Add(this.Label_UpdateTekst1);
            this.Panel_Update.Controls.Add(this.Label_UpdateTekst);
            this.Panel_Update.Location = new System.Drawing.Point(200, 122);
            this.Panel_Update.Name = "Panel_Update";
            this.Panel_Update.Size = new System.Drawing.Size(30, 32);
            this.Panel_Update.TabIndex = 4;
            // 
            // ProgressBar_Update
            // 
            this.ProgressBar_Update.Image = global::Interface.Images.Bar;
            this.ProgressBar_Update.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Update.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Update.Name = "ProgressBar_Update";
            this.ProgressBar_Update.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Update.TabIndex = 3;
            this.ProgressBar_Update.TabStop = false;
            // 
            // Label_UpdateTekst1
            // 
            this.Label_UpdateTekst1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_UpdateTekst1.Location = new System.Drawing.Point(27, 58);
            this.Label_UpdateTekst1.Name = "Label_UpdateTekst1";
            this.Label_UpdateTekst1.Size = new System.Drawing.Size(450, 73);
            this.Label_UpdateTekst1.TabIndex = 1;
            this.Label_UpdateTekst1.Text = "De update manager is uw Evriro schoonmaak Wizard\r\naan het controleren en even" +
                "tueel updates aan\r\nhet uitvoeren als er nieuwe versie van de onderdelen zijn\r\n\r" +
                "\neen moment a.u.b\r\n\r\n";
            // 
            // Label_UpdateTekst
            // 
            this.Label_UpdateTekst.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_UpdateTekst.Location = new System.Drawing.Point(27, 29);
            this.Label_UpdateTekst.Name = "Label_UpdateTekst";
            this.Label_UpdateTekst.Size = new System.Drawing.Size(450, 24);
            this.Label_UpdateTekst.TabIndex = 0;
            this.Label_UpdateTekst.Text = "Update,\r\n\r\n";
            // 
            // Panel_Exception
            // 
            this.Panel_Exception.BackColor = System.Drawing.Color.White;
            this.Panel_Exception.Controls.Add(this.Button_SaveExceptions);
            this.Panel_Exception.Controls.Add(this.Text_Exceptions);
            this.Panel_Exception.Location = new System.Drawing.Point(272, 208);
            this.Panel_Exception.Name = "Panel_Exception";
            this.Panel_Exception.Size = new System.Drawing.Size(30, 32);
            this.Panel_Exception.TabIndex = 13;
            // 
            // Button_SaveExceptions
            // 
            this.Button_SaveExceptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_SaveExceptions.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_SaveExceptions.Location = new System.Drawing.Point(-69, 4);
            this.Button_SaveExceptions.Name = "Button_SaveExceptions";
            this.Button_SaveExceptions.Size = new System.Drawing.Size(75, 20);
            this.Button_SaveExceptions.TabIndex = 0;
            this.Button_SaveExceptions.Text = "Opslaan";
            this.Button_SaveExceptions.UseVisualStyleBackColor = true;
            this.Button_SaveExceptions.Click += new System.EventHandler(this.Button_SaveExceptions_Click);
            // 
            // Grid_Person
            // 
            this.Grid_Person.AllowUserToAddRows = false;
            this.Grid_Person.AllowUserToDeleteRows = false;
            this.Grid_Person.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Grid_Person.ContextMenuStrip = this.contextMenuPersonSelection;
            this.Grid_Person.Location = new System.Drawing.Point(27, 114);
            this.Grid_Person.Name = "Grid_Person";
            this.Grid_Person.ReadOnly = true;
            this.Grid_Person.RowTemplate.Height = 24;
            this.Grid_Person.ShowEditingIcon = false;
            this.Grid_Person.Size = new System.Drawing.Size(450, 228);
            this.Grid_Person.TabIndex = 2;
            this.Grid_Person.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_Person_MouseDown);
            this.Grid_Person.Sorted += new System.EventHandler(this.Grid_Person_Sorted);
            // 
            // contextMenuPersonSelection
            // 
            this.contextMenuPersonSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_SelectAll,
            this.MenuItem_DeselectAll,
            this.MenuItem_SelectInv});
            this.contextMenuPersonSelection.Name = "contextMenuPersonSelection";
            this.contextMenuPersonSelection.Size = new System.Drawing.Size(165, 70);
            // 
            // MenuItem_SelectAll
            // 
            this.MenuItem_SelectAll.Name = "MenuItem_SelectAll";
            this.MenuItem_SelectAll.Size = new System.Drawing.Size(164, 22);
            this.MenuItem_SelectAll.Text = "Selecteer alles";
            this.MenuItem_SelectAll.Click += new System.EventHandler(this.MenuItem_SelectAll_Click);
            // 
            // MenuItem_DeselectAll
            // 
            this.MenuItem_DeselectAll.Name = "MenuItem_DeselectAll";
            this.MenuItem_DeselectAll.Size = new System.Drawing.Size(164, 22);
            this.MenuItem_DeselectAll.Text = "Deselecteer alles";
            this.MenuItem_DeselectAll.Click += new System.EventHandler(this.MenuItem_DeselectAll_Click);
            // 
            // MenuItem_SelectInv
            // 
            this.MenuItem_SelectInv.Name = "MenuItem_SelectInv";
            this.MenuItem_SelectInv.Size = new System.Drawing.Size(164, 22);
            this.MenuItem_SelectInv.Text = "Selectie omkeren";
            this.MenuItem_SelectInv.Click += new System.EventHandler(this.MenuItem_SelectInv_Click);
            // 
            // Label_RetrieveDataTekst
            // 
            this.Label_RetrieveDataTekst.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_RetrieveDataTekst.Location = new System.Drawing.Point(27, 29);
            this.Label_RetrieveDataTekst.Name = "Label_RetrieveDataTekst";
            this.Label_RetrieveDataTekst.Size = new System.Drawing.Size(450, 24);
            this.Label_RetrieveDataTekst.TabIndex = 0;
            this.Label_RetrieveDataTekst.Text = "Gegevens ophalen,\r\n\r\n";
            // 
            // Panel_PersonSelection
            // 
            this.Panel_PersonSelection.BackColor = System.Drawing.Color.White;
            this.Panel_PersonSelection.Controls.Add(this.Label_PersonSelectionText);
            this.Panel_PersonSelection.Controls.Add(this.Label_PersonSelectionText1);
            this.Panel_PersonSelection.Controls.Add(this.Grid_Person);
            this.Panel_PersonSelection.Location = new System.Drawing.Point(200, 208);
            this.Panel_PersonSelection.Name = "Panel_PersonSelection";
            this.Panel_PersonSelection.Size = new System.Drawing.Size(30, 32);
            this.Panel_PersonSelection.TabIndex = 11;
            // 
            // Label_PersonSelectionText
            // 
            this.Label_PersonSelectionText.BackColor = System.Drawing.Color.White;
            this.Label_PersonSelectionText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_PersonSelectionText.Location = new System.Drawing.Point(27, 29);
            this.Label_PersonSelectionText.Name = "Label_PersonSelectionText";
            this.Label_PersonSelectionText.Size = new System.Drawing.Size(450, 24);
            this.Label_PersonSelectionText.TabIndex = 0;
            this.Label_PersonSelectionText.Text = "Keuzes,\r\n";
            // 
            // Label_PersonSelectionText1
            // 
            this.Label_PersonSelectionText1.BackColor = System.Drawing.Color.White;
            this.Label_PersonSelectionText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_PersonSelectionText1.Location = new System.Drawing.Point(27, 58);
            this.Label_PersonSelectionText1.Name = "Label_PersonSelectionText1";
            this.Label_PersonSelectionText1.Size = new System.Drawing.Size(450, 46);
            this.Label_PersonSelectionText1.TabIndex = 1;
            this.Label_PersonSelectionText1.Text = resources.GetString("Label_PersonSelectionText1.Text");
            // 
            // Panel_RetrieveData
            // 
            this.Panel_RetrieveData.BackColor = System.Drawing.Color.White;
            this.Panel_RetrieveData.Controls.Add(this.ProgressBar_RetrieveData);
            this.Panel_RetrieveData.Controls.Add(this.Label_RetrieveDataTekst1);
            this.Panel_RetrieveData.Controls.Add(this.Label_RetrieveDataTekst);
            this.Panel_RetrieveData.Location = new System.Drawing.Point(200, 294);
            this.Panel_RetrieveData.Name = "Panel_RetrieveData";
            this.Panel_RetrieveData.Size = new System.Drawing.Size(30, 32);
            this.Panel_RetrieveData.TabIndex = 17;
            // 
            // ProgressBar_RetrieveData
            // 
            this.ProgressBar_RetrieveData.Image = global::Interface.Images.Bar;
            this.ProgressBar_RetrieveData.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_RetrieveData.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_RetrieveData.Name = "ProgressBar_RetrieveData";
            this.ProgressBar_RetrieveData.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_RetrieveData.TabIndex = 3;
            this.ProgressBar_RetrieveData.TabStop = false;
            // 
            // Label_RetrieveDataTekst1
            // 
            this.Label_RetrieveDataTekst1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_RetrieveDataTekst1.Location = new System.Drawing.Point(27, 58);
            this.Label_RetrieveDataTekst1.Name = "Label_RetrieveDataTekst1";
            this.Label_RetrieveDataTekst1.Size = new System.Drawing.Size(450, 73);
            this.Label_RetrieveDataTekst1.TabIndex = 1;
            this.Label_RetrieveDataTekst1.Text = "De Evriro Schoonmaak Wizard is bezig met het ophalen van de gegevens\r\ndie nodig" +
                " zijn voor het opbouwen van de Evriro aangifte.\r\n\r\nMoment A.U.B";
            // 
            // Panel_Welkom
            // 
            this.Panel_Welkom.BackColor = System.Drawing.Color.White;
            this.Panel_Welkom.Controls.Add(this.ProgressBar_Welkom);
            this.Panel_Welkom.Controls.Add(this.Label_WelkomsTekst1);
            this.Panel_Welkom.Controls.Add(this.Label_WelkomsTekst);
            this.Panel_Welkom.Location = new System.Drawing.Point(200, 81);
            this.Panel_Welkom.Name = "Panel_Welkom";
            this.Panel_Welkom.Size = new System.Drawing.Size(30, 32);
            this.Panel_Welkom.TabIndex = 0;
            // 
            // ProgressBar_Welkom
            // 
            this.ProgressBar_Welkom.Image = global::Interface.Images.Bar;
            this.ProgressBar_Welkom.Location = new System.Drawing.Point(169, 173);
            this.ProgressBar_Welkom.Margin = new System.Windows.Forms.Padding(2);
            this.ProgressBar_Welkom.Name = "ProgressBar_Welkom";
            this.ProgressBar_Welkom.Size = new System.Drawing.Size(164, 18);
            this.ProgressBar_Welkom.TabIndex = 2;
            this.ProgressBar_Welkom.TabStop = false;
            // 
            // Label_WelkomsTekst1
            // 
            this.Label_WelkomsTekst1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_WelkomsTekst1.Location = new System.Drawing.Point(27, 58);
            this.Label_WelkomsTekst1.Name = "Label_WelkomsTekst1";
            this.Label_WelkomsTekst1.Size = new System.Drawing.Size(450, 52);
            this.Label_WelkomsTekst1.TabIndex = 1;
            this.Label_WelkomsTekst1.Text = "De Evriro Schoonmaak Wizard wordt geïnitialiseerd \r\n\r\nEen moment a.u.b\r\n";
            // 
            // Label_WelkomsTekst
            // 
            this.Label_WelkomsTekst.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_WelkomsTekst.Location = new System.Drawing.Point(27, 29);
            this.Label_WelkomsTekst.Name = "Label_WelkomsTekst";
            this.Label_WelkomsTekst.Size = new System.Drawing.Size(450, 24);
            this.Label_WelkomsTekst.TabIndex = 0;
            this.Label_WelkomsTekst.Text = "Welkom,\r\n\r\n";
            // 
            // Label_End
            // 
            this.Label_End.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_End.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_End.Location = new System.Drawing.Point(0, 319);
            this.Label_End.Name = "Label_End";
            this.Label_End.Size = new System.Drawing.Size(86, 29);
            this.Label_End.TabIndex = 11;
            this.Label_End.Text = " Einde";
            this.Label_End.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Write
            // 
            this.Label_Write.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Write.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Write.Location = new System.Drawing.Point(0, 290);
            this.Label_Write.Name = "Label_Write";
            this.Label_Write.Size = new System.Drawing.Size(86, 29);
            this.Label_Write.TabIndex = 10;
            this.Label_Write.Text = " Opslaan";
            this.Label_Write.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Report
            // 
            this.Label_Report.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Report.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Report.Location = new System.Drawing.Point(0, 261);
            this.Label_Report.Name = "Label_Report";
            this.Label_Report.Size = new System.Drawing.Size(86, 29);
            this.Label_Report.TabIndex = 9;
            this.Label_Report.Text = " Rapportage";
            this.Label_Report.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_ValidateXML
            // 
            this.Label_ValidateXML.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_ValidateXML.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ValidateXML.Location = new System.Drawing.Point(0, 232);
            this.Label_ValidateXML.Name = "Label_ValidateXML";
            this.Label_ValidateXML.Size = new System.Drawing.Size(86, 29);
            this.Label_ValidateXML.TabIndex = 8;
            this.Label_ValidateXML.Text = " Valideer XML";
            this.Label_ValidateXML.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_ToXML
            // 
            this.Label_ToXML.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_ToXML.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ToXML.Location = new System.Drawing.Point(0, 203);
            this.Label_ToXML.Name = "Label_ToXML";
            this.Label_ToXML.Size = new System.Drawing.Size(86, 29);
            this.Label_ToXML.TabIndex = 7;
            this.Label_ToXML.Text = " Creeer XML";
            this.Label_ToXML.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Validate
            // 
            this.Label_Validate.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Validate.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Validate.Location = new System.Drawing.Point(0, 174);
            this.Label_Validate.Name = "Label_Validate";
            this.Label_Validate.Size = new System.Drawing.Size(86, 29);
            this.Label_Validate.TabIndex = 6;
            this.Label_Validate.Text = " Valideren";
            this.Label_Validate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Audit
            // 
            this.Label_Audit.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Audit.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Audit.Location = new System.Drawing.Point(0, 145);
            this.Label_Audit.Name = "Label_Audit";
            this.Label_Audit.Size = new System.Drawing.Size(86, 29);
            this.Label_Audit.TabIndex = 5;
            this.Label_Audit.Text = " Controleren";
            this.Label_Audit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Text_Messages
            // 
            this.Text_Messages.AcceptsTab = true;
            this.Text_Messages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Text_Messages.BackColor = System.Drawing.Color.White;
            this.Text_Messages.HideSelection = false;
            this.Text_Messages.Location = new System.Drawing.Point(27, 29);
            this.Text_Messages.Name = "Text_Messages";
            this.Text_Messages.ReadOnly = true;
            this.Text_Messages.Size = new System.Drawing.Size(1, 1);
            this.Text_Messages.TabIndex = 2;
            this.Text_Messages.Text = "";
            // 
            // Label_Fill_Delete_NoOption
            // 
            this.Label_Fill_Delete_NoOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Fill_Delete_NoOption.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Fill_Delete_NoOption.Location = new System.Drawing.Point(0, 116);
            this.Label_Fill_Delete_NoOption.Name = "Label_Fill_Delete_NoOption";
            this.Label_Fill_Delete_NoOption.Size = new System.Drawing.Size(86, 29);
            this.Label_Fill_Delete_NoOption.TabIndex = 4;
            this.Label_Fill_Delete_NoOption.Text = " ...";
            this.Label_Fill_Delete_NoOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_RetrieveData
            // 
            this.Label_RetrieveData.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_RetrieveData.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_RetrieveData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label_RetrieveData.Location = new System.Drawing.Point(0, 87);
            this.Label_RetrieveData.Name = "Label_RetrieveData";
            this.Label_RetrieveData.Size = new System.Drawing.Size(86, 29);
            this.Label_RetrieveData.TabIndex = 3;
            this.Label_RetrieveData.Text = " Ophalen";
            this.Label_RetrieveData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Choice
            // 
            this.Label_Choice.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Choice.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Choice.Location = new System.Drawing.Point(0, 58);
            this.Label_Choice.Name = "Label_Choice";
            this.Label_Choice.Size = new System.Drawing.Size(86, 29);
            this.Label_Choice.TabIndex = 2;
            this.Label_Choice.Text = " Keuzes";
            this.Label_Choice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Panel_LogoTop
            // 
            this.Panel_LogoTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_LogoTop.BackColor = System.Drawing.Color.Transparent;
            this.Panel_LogoTop.BackgroundImage = Interface.Images.TopLogo;
            this.Panel_LogoTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel_LogoTop.Location = new System.Drawing.Point(524, 0);
            this.Panel_LogoTop.Margin = new System.Windows.Forms.Padding(2);
            this.Panel_LogoTop.Name = "Panel_LogoTop";
            this.Panel_LogoTop.Size = new System.Drawing.Size(63, 53);
            this.Panel_LogoTop.TabIndex = 1;
            this.Panel_LogoTop.DoubleClick += new System.EventHandler(this.Panel_LogoTop_DoubleClick);
            // 
            // Panel_Main
            // 
            this.Panel_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_Main.BackColor = System.Drawing.Color.LightGray;
            this.Panel_Main.Controls.Add(this.Panel_ReportGenerator);
            this.Panel_Main.Controls.Add(this.Panel_Support);
            this.Panel_Main.Controls.Add(this.Panel_PersonSelection);
            this.Panel_Main.Controls.Add(this.Panel_Messages);
            this.Panel_Main.Controls.Add(this.Panel_End);
            this.Panel_Main.Controls.Add(this.Panel_Fill_Delete_NoOption);
            this.Panel_Main.Controls.Add(this.Panel_Choice);
            this.Panel_Main.Controls.Add(this.Panel_Write);
            this.Panel_Main.Controls.Add(this.Panel_RetrieveData);
            this.Panel_Main.Controls.Add(this.Panel_Audit);
            this.Panel_Main.Controls.Add(this.Panel_ToXML);
            this.Panel_Main.Controls.Add(this.Panel_Validate);
            this.Panel_Main.Controls.Add(this.Panel_Update);
            this.Panel_Main.Controls.Add(this.Panel_Welkom);
            this.Panel_Main.Controls.Add(this.Panel_Report);
            this.Panel_Main.Controls.Add(this.Panel_ValidateXML);
            this.Panel_Main.Controls.Add(this.Panel_PersonSelectionChoice);
            this.Panel_Main.Controls.Add(this.Panel_Exception);
            this.Panel_Main.Location = new System.Drawing.Point(82, 55);
            this.Panel_Main.Margin = new System.Windows.Forms.Padding(2);
            this.Panel_Main.Name = "Panel_Main";
            this.Panel_Main.Size = new System.Drawing.Size(501, 364);
            this.Panel_Main.TabIndex = 3;
            // 
            // Panel_ReportGenerator
            // 
            this.Panel_ReportGenerator.BackColor = System.Drawing.Color.White;
            this.Panel_ReportGenerator.Controls.Add(this.Button_Generate);
            this.Panel_ReportGenerator.Controls.Add(this.ReportList);
            this.Panel_ReportGenerator.Controls.Add(this.Label_ReportGeneratorText1);
            this.Panel_ReportGenerator.Controls.Add(this.Label_ReportGeneratorText);
            this.Panel_ReportGenerator.Location = new System.Drawing.Point(60, 165);
            this.Panel_ReportGenerator.Name = "Panel_ReportGenerator";
            this.Panel_ReportGenerator.Size = new System.Drawing.Size(30, 32);
            this.Panel_ReportGenerator.TabIndex = 7;
            // 
            // Button_Generate
            // 
            this.Button_Generate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Generate.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Generate.Location = new System.Drawing.Point(-210, -102);
            this.Button_Generate.Name = "Button_Generate";
            this.Button_Generate.Size = new System.Drawing.Size(75, 20);
            this.Button_Generate.TabIndex = 2;
            this.Button_Generate.Text = "&Genereer";
            this.Button_Generate.UseVisualStyleBackColor = true;
            this.Button_Generate.Click += new System.EventHandler(this.Button_Generate_Click);
            // 
            // ReportList
            // 
            this.ReportList.FormattingEnabled = true;
            this.ReportList.Location = new System.Drawing.Point(29, 88);
            this.ReportList.Margin = new System.Windows.Forms.Padding(2);
            this.ReportList.Name = "ReportList";
            this.ReportList.ScrollAlwaysVisible = true;
            this.ReportList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ReportList.Size = new System.Drawing.Size(308, 134);
            this.ReportList.TabIndex = 3;
            // 
            // Label_ReportGeneratorText1
            // 
            this.Label_ReportGeneratorText1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_ReportGeneratorText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ReportGeneratorText1.Location = new System.Drawing.Point(-208, -107);
            this.Label_ReportGeneratorText1.Name = "Label_ReportGeneratorText1";
            this.Label_ReportGeneratorText1.Size = new System.Drawing.Size(450, 29);
            this.Label_ReportGeneratorText1.TabIndex = 1;
            this.Label_ReportGeneratorText1.Text = "Maak hier onder een keuze uit 1 of meerder periode(s)\r\nwaar van u het rapport wil" +
                "t hebben en klik op de knop \'Genereren\'\r\n";
            // 
            // Label_ReportGeneratorText
            // 
            this.Label_ReportGeneratorText.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_ReportGeneratorText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ReportGeneratorText.Location = new System.Drawing.Point(-208, -136);
            this.Label_ReportGeneratorText.Name = "Label_ReportGeneratorText";
            this.Label_ReportGeneratorText.Size = new System.Drawing.Size(450, 24);
            this.Label_ReportGeneratorText.TabIndex = 0;
            this.Label_ReportGeneratorText.Text = "Rapportage samenstellen,";
            // 
            // Panel_Support
            // 
            this.Panel_Support.BackColor = System.Drawing.Color.White;
            this.Panel_Support.Controls.Add(this.Schoonmaak_RemoveLastDeclaration);
            this.Panel_Support.Controls.Add(this.Schoonmaak_GenerateUnlockCode);
            this.Panel_Support.Controls.Add(this.Schoonmaak_UpdateStatusGtoN);
            this.Panel_Support.Controls.Add(this.Schoonmaak_UpdateStatusStoN);
            this.Panel_Support.Controls.Add(this.Schoonmaak_UpdateStatusStoG);
            this.Panel_Support.Controls.Add(this.Schoonmaak_SaveQueries);
            this.Panel_Support.Location = new System.Drawing.Point(60, 122);
            this.Panel_Support.Margin = new System.Windows.Forms.Padding(2);
            this.Panel_Support.Name = "Panel_Support";
            this.Panel_Support.Size = new System.Drawing.Size(30, 32);
            this.Panel_Support.TabIndex = 3;
            this.Panel_Support.Visible = false;
            // 
            // Schoonmaak_RemoveLastDeclaration
            // 
            this.Schoonmaak_RemoveLastDeclaration.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_RemoveLastDeclaration.Location = new System.Drawing.Point(254, 102);
            this.Schoonmaak_RemoveLastDeclaration.Name = "Schoonmaak_RemoveLastDeclaration";
            this.Schoonmaak_RemoveLastDeclaration.Size = new System.Drawing.Size(142, 29);
            this.Schoonmaak_RemoveLastDeclaration.TabIndex = 5;
            this.Schoonmaak_RemoveLastDeclaration.Text = "Verwijder laatste aangifte";
            this.Schoonmaak_RemoveLastDeclaration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_RemoveLastDeclaration.Click += new System.EventHandler(this.Schoonmaak_RemoveLastDeclaration_Click);
            // 
            // Schoonmaak_GenerateUnlockCode
            // 
            this.Schoonmaak_GenerateUnlockCode.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_GenerateUnlockCode.Location = new System.Drawing.Point(254, 72);
            this.Schoonmaak_GenerateUnlockCode.Name = "Schoonmaak_GenerateUnlockCode";
            this.Schoonmaak_GenerateUnlockCode.Size = new System.Drawing.Size(121, 29);
            this.Schoonmaak_GenerateUnlockCode.TabIndex = 4;
            this.Schoonmaak_GenerateUnlockCode.Text = "Generate Code";
            this.Schoonmaak_GenerateUnlockCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_GenerateUnlockCode.Click += new System.EventHandler(this.Schoonmaak_GenerateUnlockCode_Click);
            // 
            // Schoonmaak_UpdateStatusGtoN
            // 
            this.Schoonmaak_UpdateStatusGtoN.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_UpdateStatusGtoN.Location = new System.Drawing.Point(109, 102);
            this.Schoonmaak_UpdateStatusGtoN.Name = "Schoonmaak_UpdateStatusGtoN";
            this.Schoonmaak_UpdateStatusGtoN.Size = new System.Drawing.Size(121, 29);
            this.Schoonmaak_UpdateStatusGtoN.TabIndex = 3;
            this.Schoonmaak_UpdateStatusGtoN.Text = "Update status G -> n";
            this.Schoonmaak_UpdateStatusGtoN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_UpdateStatusGtoN.Click += new System.EventHandler(this.Schoonmaak_UpdateStatusGtoN_Click);
            // 
            // Schoonmaak_UpdateStatusStoN
            // 
            this.Schoonmaak_UpdateStatusStoN.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_UpdateStatusStoN.Location = new System.Drawing.Point(109, 72);
            this.Schoonmaak_UpdateStatusStoN.Name = "Schoonmaak_UpdateStatusStoN";
            this.Schoonmaak_UpdateStatusStoN.Size = new System.Drawing.Size(121, 29);
            this.Schoonmaak_UpdateStatusStoN.TabIndex = 2;
            this.Schoonmaak_UpdateStatusStoN.Text = "Update status s -> n";
            this.Schoonmaak_UpdateStatusStoN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_UpdateStatusStoN.Click += new System.EventHandler(this.Schoonmaak_UpdateStatusStoN_Click);
            // 
            // Schoonmaak_UpdateStatusStoG
            // 
            this.Schoonmaak_UpdateStatusStoG.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_UpdateStatusStoG.Location = new System.Drawing.Point(109, 43);
            this.Schoonmaak_UpdateStatusStoG.Name = "Schoonmaak_UpdateStatusStoG";
            this.Schoonmaak_UpdateStatusStoG.Size = new System.Drawing.Size(121, 29);
            this.Schoonmaak_UpdateStatusStoG.TabIndex = 1;
            this.Schoonmaak_UpdateStatusStoG.Text = "Update status s -> g";
            this.Schoonmaak_UpdateStatusStoG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_UpdateStatusStoG.Click += new System.EventHandler(this.Schoonmaak_UpdateStatusStoG_Click);
            // 
            // Schoonmaak_SaveQueries
            // 
            this.Schoonmaak_SaveQueries.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Schoonmaak_SaveQueries.Location = new System.Drawing.Point(254, 43);
            this.Schoonmaak_SaveQueries.Name = "Schoonmaak_SaveQueries";
            this.Schoonmaak_SaveQueries.Size = new System.Drawing.Size(121, 29);
            this.Schoonmaak_SaveQueries.TabIndex = 0;
            this.Schoonmaak_SaveQueries.Text = "Save Queries";
            this.Schoonmaak_SaveQueries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Schoonmaak_SaveQueries.Click += new System.EventHandler(this.Schoonmaak_SaveQueries_Click);
            // 
            // Panel_Messages
            // 
            this.Panel_Messages.BackColor = System.Drawing.Color.White;
            this.Panel_Messages.Controls.Add(this.Button_SaveMessages);
            this.Panel_Messages.Controls.Add(this.Panel_Messages_Approval);
            this.Panel_Messages.Controls.Add(this.Text_Messages);
            this.Panel_Messages.Location = new System.Drawing.Point(272, 251);
            this.Panel_Messages.Name = "Panel_Messages";
            this.Panel_Messages.Size = new System.Drawing.Size(30, 32);
            this.Panel_Messages.TabIndex = 16;
            // 
            // Button_SaveMessages
            // 
            this.Button_SaveMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_SaveMessages.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_SaveMessages.Location = new System.Drawing.Point(-69, 4);
            this.Button_SaveMessages.Name = "Button_SaveMessages";
            this.Button_SaveMessages.Size = new System.Drawing.Size(75, 20);
            this.Button_SaveMessages.TabIndex = 1;
            this.Button_SaveMessages.Text = "Opslaan";
            this.Button_SaveMessages.UseVisualStyleBackColor = true;
            this.Button_SaveMessages.Click += new System.EventHandler(this.Button_SaveMessages_Click);
            // 
            // Panel_Choice
            // 
            this.Panel_Choice.BackColor = System.Drawing.Color.White;
            this.Panel_Choice.Controls.Add(this.Button_ImportBrowse);
            this.Panel_Choice.Controls.Add(this.Button_Import);
            this.Panel_Choice.Controls.Add(this.Label_Import);
            this.Panel_Choice.Controls.Add(this.Label_ImportText);
            this.Panel_Choice.Controls.Add(this.Label_ChoiceText1);
            this.Panel_Choice.Controls.Add(this.Label_DragAndDrop);
            this.Panel_Choice.Controls.Add(this.Label_DragAndDropText);
            this.Panel_Choice.Controls.Add(this.DeclarationChoice);
            this.Panel_Choice.Controls.Add(this.Label_ChoiceText);
            this.Panel_Choice.Location = new System.Drawing.Point(200, 251);
            this.Panel_Choice.Name = "Panel_Choice";
            this.Panel_Choice.Size = new System.Drawing.Size(30, 32);
            this.Panel_Choice.TabIndex = 14;
            // 
            // Button_ImportBrowse
            // 
            this.Button_ImportBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Button_ImportBrowse.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_ImportBrowse.Location = new System.Drawing.Point(218, 96);
            this.Button_ImportBrowse.Name = "Button_ImportBrowse";
            this.Button_ImportBrowse.Size = new System.Drawing.Size(23, 20);
            this.Button_ImportBrowse.TabIndex = 7;
            this.Button_ImportBrowse.Text = "...";
            this.Button_ImportBrowse.UseVisualStyleBackColor = true;
            this.Button_ImportBrowse.Click += new System.EventHandler(this.Button_ImportBrowse_Click);
            // 
            // Button_Import
            // 
            this.Button_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Button_Import.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Import.Location = new System.Drawing.Point(166, 121);
            this.Button_Import.Name = "Button_Import";
            this.Button_Import.Size = new System.Drawing.Size(75, 20);
            this.Button_Import.TabIndex = 8;
            this.Button_Import.Text = "&Importeren";
            this.Button_Import.UseVisualStyleBackColor = true;
            this.Button_Import.Click += new System.EventHandler(this.Button_Import_Click);
            // 
            // Label_Import
            // 
            this.Label_Import.AllowDrop = true;
            this.Label_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_Import.BackColor = System.Drawing.Color.White;
            this.Label_Import.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label_Import.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Import.Location = new System.Drawing.Point(-208, 96);
            this.Label_Import.Name = "Label_Import";
            this.Label_Import.Size = new System.Drawing.Size(424, 20);
            this.Label_Import.TabIndex = 6;
            // 
            // Label_ImportText
            // 
            this.Label_ImportText.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_ImportText.BackColor = System.Drawing.Color.White;
            this.Label_ImportText.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ImportText.Location = new System.Drawing.Point(-208, 80);
            this.Label_ImportText.Name = "Label_ImportText";
            this.Label_ImportText.Size = new System.Drawing.Size(450, 17);
            this.Label_ImportText.TabIndex = 5;
            this.Label_ImportText.Text = "Evriro antwoord berichten (Import)";
            // 
            // Label_ChoiceText1
            // 
            this.Label_ChoiceText1.BackColor = System.Drawing.Color.White;
            this.Label_ChoiceText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ChoiceText1.Location = new System.Drawing.Point(27, 58);
            this.Label_ChoiceText1.Name = "Label_ChoiceText1";
            this.Label_ChoiceText1.Size = new System.Drawing.Size(450, 49);
            this.Label_ChoiceText1.TabIndex = 4;
            this.Label_ChoiceText1.Text = "Selecteer een actie die u wilt uitvoeren.\r\nWelke actie(s) er beschikbaar zijn, i" +
                "s afhankelijk van de status van de laatst verwerkte Evriro aangifte";
            // 
            // Label_DragAndDrop
            // 
            this.Label_DragAndDrop.AllowDrop = true;
            this.Label_DragAndDrop.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_DragAndDrop.BackColor = System.Drawing.Color.White;
            this.Label_DragAndDrop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label_DragAndDrop.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_DragAndDrop.Location = new System.Drawing.Point(-208, 3);
            this.Label_DragAndDrop.Name = "Label_DragAndDrop";
            this.Label_DragAndDrop.Size = new System.Drawing.Size(450, 56);
            this.Label_DragAndDrop.TabIndex = 2;
            this.Label_DragAndDrop.Text = "Sleep de XML-file na dit vak toe.";
            this.Label_DragAndDrop.DragDrop += new System.Windows.Forms.DragEventHandler(this.Label_DragAndDrop_DragDrop);
            this.Label_DragAndDrop.DragEnter += new System.Windows.Forms.DragEventHandler(this.Label_DragAndDrop_DragEnter);
            // 
            // Label_DragAndDropText
            // 
            this.Label_DragAndDropText.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.Label_DragAndDropText.BackColor = System.Drawing.Color.White;
            this.Label_DragAndDropText.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_DragAndDropText.Location = new System.Drawing.Point(-208, -14);
            this.Label_DragAndDropText.Name = "Label_DragAndDropText";
            this.Label_DragAndDropText.Size = new System.Drawing.Size(450, 17);
            this.Label_DragAndDropText.TabIndex = 1;
            this.Label_DragAndDropText.Text = "Evriro antwoord berichten (Drag-And-Drop)";
            // 
            // DeclarationChoice
            // 
            this.DeclarationChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.DeclarationChoice.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeclarationChoice.FormattingEnabled = true;
            this.DeclarationChoice.Location = new System.Drawing.Point(-208, -49);
            this.DeclarationChoice.Name = "DeclarationChoice";
            this.DeclarationChoice.Size = new System.Drawing.Size(451, 21);
            this.DeclarationChoice.TabIndex = 0;
            // 
            // Label_ChoiceText
            // 
            this.Label_ChoiceText.BackColor = System.Drawing.Color.White;
            this.Label_ChoiceText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_ChoiceText.Location = new System.Drawing.Point(27, 29);
            this.Label_ChoiceText.Name = "Label_ChoiceText";
            this.Label_ChoiceText.Size = new System.Drawing.Size(450, 24);
            this.Label_ChoiceText.TabIndex = 3;
            this.Label_ChoiceText.Text = "Keuzes,\r\n\r\n";
            // 
            // Panel_PersonSelectionChoice
            // 
            this.Panel_PersonSelectionChoice.BackColor = System.Drawing.Color.White;
            this.Panel_PersonSelectionChoice.Controls.Add(this.PersionSelectionChoice);
            this.Panel_PersonSelectionChoice.Controls.Add(this.Label_PersonSelectionChoiceText1);
            this.Panel_PersonSelectionChoice.Controls.Add(this.Label_PersonSelectionChoiceText);
            this.Panel_PersonSelectionChoice.Location = new System.Drawing.Point(200, 166);
            this.Panel_PersonSelectionChoice.Name = "Panel_PersonSelectionChoice";
            this.Panel_PersonSelectionChoice.Size = new System.Drawing.Size(30, 32);
            this.Panel_PersonSelectionChoice.TabIndex = 10;
            // 
            // PersionSelectionChoice
            // 
            this.PersionSelectionChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.PersionSelectionChoice.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PersionSelectionChoice.FormattingEnabled = true;
            this.PersionSelectionChoice.Location = new System.Drawing.Point(27, 117);
            this.PersionSelectionChoice.Margin = new System.Windows.Forms.Padding(2);
            this.PersionSelectionChoice.Name = "PersionSelectionChoice";
            this.PersionSelectionChoice.Size = new System.Drawing.Size(451, 21);
            this.PersionSelectionChoice.TabIndex = 2;
            // 
            // Label_PersonSelectionChoiceText1
            // 
            this.Label_PersonSelectionChoiceText1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_PersonSelectionChoiceText1.Location = new System.Drawing.Point(27, 58);
            this.Label_PersonSelectionChoiceText1.Name = "Label_PersonSelectionChoiceText1";
            this.Label_PersonSelectionChoiceText1.Size = new System.Drawing.Size(450, 49);
            this.Label_PersonSelectionChoiceText1.TabIndex = 1;
            this.Label_PersonSelectionChoiceText1.Text = "Maak een keuze tussen het maken van een Evriro aangifte \r\nvoor alle medewerkers" +
                " of voor een selectie van medewerkers.\r\n";
            // 
            // Label_PersonSelectionChoiceText
            // 
            this.Label_PersonSelectionChoiceText.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_PersonSelectionChoiceText.Location = new System.Drawing.Point(27, 29);
            this.Label_PersonSelectionChoiceText.Name = "Label_PersonSelectionChoiceText";
            this.Label_PersonSelectionChoiceText.Size = new System.Drawing.Size(450, 24);
            this.Label_PersonSelectionChoiceText.TabIndex = 0;
            this.Label_PersonSelectionChoiceText.Text = "Keuzes";
            // 
            // Label_Update
            // 
            this.Label_Update.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Update.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Update.Location = new System.Drawing.Point(0, 29);
            this.Label_Update.Name = "Label_Update";
            this.Label_Update.Size = new System.Drawing.Size(86, 29);
            this.Label_Update.TabIndex = 1;
            this.Label_Update.Text = " Update";
            this.Label_Update.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Panel_Legend
            // 
			this.Panel_Legend.BackgroundImage = Interface.Images.Center;
            this.Panel_Legend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel_Legend.Controls.Add(this.Label_NoFunction);
            this.Panel_Legend.Controls.Add(this.Label_End);
            this.Panel_Legend.Controls.Add(this.Label_Write);
            this.Panel_Legend.Controls.Add(this.Label_Report);
            this.Panel_Legend.Controls.Add(this.Label_ValidateXML);
            this.Panel_Legend.Controls.Add(this.Label_ToXML);
            this.Panel_Legend.Controls.Add(this.Label_Validate);
            this.Panel_Legend.Controls.Add(this.Label_Audit);
            this.Panel_Legend.Controls.Add(this.Label_Fill_Delete_NoOption);
            this.Panel_Legend.Controls.Add(this.Label_RetrieveData);
            this.Panel_Legend.Controls.Add(this.Label_Choice);
            this.Panel_Legend.Controls.Add(this.Label_Update);
            this.Panel_Legend.Controls.Add(this.Label_Welkom);
            this.Panel_Legend.Font = new System.Drawing.Font("Trebuchet MS", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Panel_Legend.Location = new System.Drawing.Point(2, 55);
            this.Panel_Legend.Name = "Panel_Legend";
            this.Panel_Legend.Size = new System.Drawing.Size(86, 364);
            this.Panel_Legend.TabIndex = 2;
            // 
            // Label_NoFunction
            // 
            this.Label_NoFunction.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_NoFunction.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_NoFunction.Location = new System.Drawing.Point(0, 348);
            this.Label_NoFunction.Name = "Label_NoFunction";
            this.Label_NoFunction.Size = new System.Drawing.Size(86, 29);
            this.Label_NoFunction.TabIndex = 12;
            this.Label_NoFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label_Welkom
            // 
            this.Label_Welkom.BackColor = System.Drawing.Color.White;
            this.Label_Welkom.Dock = System.Windows.Forms.DockStyle.Top;
            this.Label_Welkom.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_Welkom.ForeColor = System.Drawing.Color.Firebrick;
            this.Label_Welkom.Location = new System.Drawing.Point(0, 0);
            this.Label_Welkom.Name = "Label_Welkom";
            this.Label_Welkom.Size = new System.Drawing.Size(86, 29);
            this.Label_Welkom.TabIndex = 0;
            this.Label_Welkom.Text = " Welkom";
            this.Label_Welkom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Panel_Navigation
            // 
            this.Panel_Navigation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Panel_Navigation.BackColor = System.Drawing.Color.Transparent;
            this.Panel_Navigation.BackgroundImage = Interface.Images.Bottom;
            this.Panel_Navigation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel_Navigation.Controls.Add(this.Button_Cancel);
            this.Panel_Navigation.Controls.Add(this.Button_Prev);
            this.Panel_Navigation.Controls.Add(this.Button_Next);
            this.Panel_Navigation.Location = new System.Drawing.Point(0, 418);
            this.Panel_Navigation.Name = "Panel_Navigation";
            this.Panel_Navigation.Size = new System.Drawing.Size(586, 32);
            this.Panel_Navigation.TabIndex = 4;
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Cancel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Cancel.Location = new System.Drawing.Point(507, 6);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 20);
            this.Button_Cancel.TabIndex = 2;
            this.Button_Cancel.Text = "Annuleren";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // Button_Prev
            // 
            this.Button_Prev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Prev.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Prev.Location = new System.Drawing.Point(357, 6);
            this.Button_Prev.Name = "Button_Prev";
            this.Button_Prev.Size = new System.Drawing.Size(75, 20);
            this.Button_Prev.TabIndex = 0;
            this.Button_Prev.Text = "<&Vorige";
            this.Button_Prev.UseVisualStyleBackColor = true;
            this.Button_Prev.Click += new System.EventHandler(this.Button_Prev_Click);
            // 
            // Button_Next
            // 
            this.Button_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Next.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Next.Location = new System.Drawing.Point(432, 6);
            this.Button_Next.Name = "Button_Next";
            this.Button_Next.Size = new System.Drawing.Size(75, 20);
            this.Button_Next.TabIndex = 1;
            this.Button_Next.Text = "Volgen&de>";
            this.Button_Next.UseVisualStyleBackColor = true;
            this.Button_Next.Click += new System.EventHandler(this.Button_Next_Click);
            // 
            // EvriroSchoonmaak
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = Interface.Images.Center;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(586, 451);
            this.Controls.Add(this.Panel_Logo);
            this.Controls.Add(this.Panel_LogoTop);
            this.Controls.Add(this.Panel_Legend);
            this.Controls.Add(this.Panel_Main);
            this.Controls.Add(this.Panel_Navigation);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EvriroSchoonmaak";
            this.Load += new System.EventHandler(this.EvriroSchoonmaak_Load);
            this.Panel_Audit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Audit)).EndInit();
            this.Panel_Write.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProrgessBar_Write)).EndInit();
            this.Panel_ValidateXML.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_ValidateXML)).EndInit();
            this.Panel_Report.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Report)).EndInit();
            this.Panel_Fill_Delete_NoOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Fill_Delete_NoOptions)).EndInit();
            this.Panel_Logo.ResumeLayout(false);
            this.Panel_End.ResumeLayout(false);
            this.Panel_End.PerformLayout();
            this.Panel_Messages_Approval.ResumeLayout(false);
            this.Panel_Messages_Approval.PerformLayout();
            this.Panel_ToXML.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_ToXML)).EndInit();
            this.Panel_Validate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Validate)).EndInit();
            this.Panel_Update.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Update)).EndInit();
            this.Panel_Exception.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Person)).EndInit();
            this.contextMenuPersonSelection.ResumeLayout(false);
            this.Panel_PersonSelection.ResumeLayout(false);
            this.Panel_RetrieveData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_RetrieveData)).EndInit();
            this.Panel_Welkom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_Welkom)).EndInit();
            this.Panel_Main.ResumeLayout(false);
            this.Panel_ReportGenerator.ResumeLayout(false);
            this.Panel_Support.ResumeLayout(false);
            this.Panel_Messages.ResumeLayout(false);
            this.Panel_Choice.ResumeLayout(false);
            this.Panel_PersonSelectionChoice.ResumeLayout(false);
            this.Panel_Legend.ResumeLayout(false);
            this.Panel_Navigation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
