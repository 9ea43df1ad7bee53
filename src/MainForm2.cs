/*
 * Main window for matching a loaded script against a scanned device and then running it.
 * InitializeComponent builds the menus, toolbar, status bar and two split containers: the script
 * strip on top, and below it the device panel beside the log. Load then creates the logger, status
 * writer, script reader and scanner and runs a first scan. Every handler changes state in the
 * reader, scanner or logVisible and then calls UpdateView, which recomputes all labels, icons and
 * enabled flags from that state. Those helpers stay null until Load runs, so UpdateView and the
 * handlers depend on Load having run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing;

namespace App {
  /// <summary>Represents the Main Form.</summary>
  public class MainForm2 : Form {
    private IContainer components;
    private MenuStrip mainMenu;
    private StatusStrip statusBar;
    private ToolStrip toolBar;
    private SplitContainer mainSplit;
    private FlowLayoutPanel scriptPanel;
    private SplitContainer workSplit;
    private FlowLayoutPanel devicePanel;

    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem openMenuItem;
    private ToolStripMenuItem closeMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem aboutMenuItem;

    private TextBox logTextBox;

    private ToolStripMenuItem viewMenuItem;
    private ToolStripMenuItem saveLogMenuItem;

    private ToolStripSeparator fileSeparatorOne;
    private ToolStripSeparator fileSeparatorTwo;
    private ToolStripMenuItem showLogMenuItem;
    private ToolStripSeparator viewSeparator;
    private ToolStripButton openButton;
    private ToolStripButton closeButton;
    private ToolStripSeparator toolSeparator;
    private ToolStripStatusLabel statusLabel;
    private ToolStripButton showLogButton;
    private ToolStripButton saveLogButton;

    private Label scriptCaptionLabel;
    private Label scriptNameLabel;
    private Label codesCaptionLabel;
    private Label scriptCodesLabel;
    private Label deviceCaptionLabel;
    private Label deviceNameLabel;
    private Label primaryCaptionLabel;
    private Label primaryCodeLabel;
    private Label secondaryCaptionLabel;
    private Label secondaryCodeLabel;

    private ListView hiddenListView;

    private PictureBox devicePicture;
    private PictureBox primaryPicture;
    private PictureBox secondaryPicture;

    private Button retrieveButton;
    private Button flashButton;

    /// <summary>
    /// Created in MainForm2_Load, not in the constructor; the logger is handed to the script reader
    /// and the scanner.
    /// </summary>
    private ILogger logger;
    private StatusBarWriter statusWriter;
    private ScriptFileReader scriptReader;
    private DeviceScanner scanner;

    /// <summary>Frees resources.</summary>
    ///<param name="disposing">Disposing flag.</param>
    protected override void Dispose(Boolean disposing) {
     if (disposing && (components != null)) { components.Dispose(); }
     base.Dispose(disposing);
    }

    /// <summary>Creates and initializes.</summary>
    private void InitializeComponent() {
     mainMenu = new MenuStrip();
     fileMenuItem = new ToolStripMenuItem();

     openMenuItem = new ToolStripMenuItem();
     fileSeparatorOne = new ToolStripSeparator();
     closeMenuItem = new ToolStripMenuItem();
     fileSeparatorTwo = new ToolStripSeparator();
     exitMenuItem = new ToolStripMenuItem();

     viewMenuItem = new ToolStripMenuItem();

     showLogMenuItem = new ToolStripMenuItem();
     viewSeparator = new ToolStripSeparator();
     saveLogMenuItem = new ToolStripMenuItem();

     helpMenuItem = new ToolStripMenuItem();
     aboutMenuItem = new ToolStripMenuItem();

     statusBar = new StatusStrip();
     statusLabel = new ToolStripStatusLabel();

     toolBar = new ToolStrip();
     openButton = new ToolStripButton();
     closeButton = new ToolStripButton();
     toolSeparator = new ToolStripSeparator();
     showLogButton = new ToolStripButton();
     saveLogButton = new ToolStripButton();

     mainSplit = new SplitContainer();
     scriptPanel = new FlowLayoutPanel();
     scriptCaptionLabel = new Label();
     scriptNameLabel = new Label();
     codesCaptionLabel = new Label();
     scriptCodesLabel = new Label();

     workSplit = new SplitContainer();
     devicePanel = new FlowLayoutPanel();

     devicePicture = new PictureBox();
     deviceCaptionLabel = new Label();
     deviceNameLabel = new Label();

     primaryPicture = new PictureBox();
     primaryCaptionLabel = new Label();
     primaryCodeLabel = new Label();

     secondaryPicture = new PictureBox();
     secondaryCaptionLabel = new Label();
     secondaryCodeLabel = new Label();
     retrieveButton = new Button();
     flashButton = new Button();

     logTextBox = new TextBox();

     hiddenListView = new ListView();

     mainMenu.SuspendLayout();
     statusBar.SuspendLayout();
     toolBar.SuspendLayout();
     mainSplit.Panel1.SuspendLayout();
     mainSplit.Panel2.SuspendLayout();
     mainSplit.SuspendLayout();

     scriptPanel.SuspendLayout();

     workSplit.Panel1.SuspendLayout();
     workSplit.Panel2.SuspendLayout();
     workSplit.SuspendLayout();

     devicePanel.SuspendLayout();
     ((ISupportInitialize)devicePicture).BeginInit();
     ((ISupportInitialize)primaryPicture).BeginInit();
     ((ISupportInitialize)secondaryPicture).BeginInit();

     SuspendLayout();

     // mainMenu
     mainMenu.Items.AddRange(new ToolStripItem[] { fileMenuItem, viewMenuItem, helpMenuItem });
     mainMenu.Location = new Point(0, 0);
     mainMenu.Name = StringTables.StringTable.CachedText196();
     mainMenu.Size = new Size(790, 24);
     mainMenu.TabIndex = 0;
     mainMenu.Text = StringTables.StringTable.CachedText196();
     // fileMenuItem
     fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
      openMenuItem, fileSeparatorOne, closeMenuItem, fileSeparatorTwo, exitMenuItem
     });
     fileMenuItem.Name = StringTables.StringTable.CachedText197();
     fileMenuItem.Size = new Size(37, 20);
     fileMenuItem.Text = StringTables.StringTable.CachedText198();
     // openMenuItem
     openMenuItem.Image = ImageResources.GetOpenBitmap();
     openMenuItem.Name = StringTables.StringTable.CachedText199();
     openMenuItem.Size = new Size(103, 22);
     openMenuItem.Text = StringTables.StringTable.CachedText200();
     openMenuItem.Click += new EventHandler(this.OpenMenuItem_Click);
     // fileSeparatorOne
     fileSeparatorOne.Name = StringTables.StringTable.CachedText201();
     fileSeparatorOne.Size = new Size(100, 6);
     // closeMenuItem
     closeMenuItem.Image = ImageResources.GetCloseBitmap();
     closeMenuItem.Name = StringTables.StringTable.CachedText202();
     closeMenuItem.Size = new Size(103, 22);
     closeMenuItem.Text = StringTables.StringTable.CachedText203();
     closeMenuItem.Click += new EventHandler(this.CloseMenuItem_Click);
     // fileSeparatorTwo
     fileSeparatorTwo.Name = StringTables.StringTable.CachedText204();
     fileSeparatorTwo.Size = new Size(100, 6);
     // exitMenuItem
     exitMenuItem.Image = ImageResources.GetCrossBitmap();
     exitMenuItem.Name = StringTables.StringTable.CachedText205();
     exitMenuItem.Size = new Size(103, 22);
     exitMenuItem.Text = StringTables.StringTable.CachedText206();
     exitMenuItem.Click += new EventHandler(ExitMenuItem_Click);
     // viewMenuItem
     viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
      showLogMenuItem, viewSeparator, saveLogMenuItem
     });
     viewMenuItem.Name = StringTables.StringTable.CachedText207();
     viewMenuItem.Size = new Size(39, 20);
     viewMenuItem.Text = StringTables.StringTable.CachedText208();
     // showLogMenuItem
     showLogMenuItem.Name = StringTables.StringTable.CachedText209();
     showLogMenuItem.Size = new Size(123, 22);
     showLogMenuItem.Text = StringTables.StringTable.CachedText210();
     showLogMenuItem.Click += new EventHandler(this.ShowLogMenuItem_Click);
     // viewSeparator
     viewSeparator.Name = StringTables.StringTable.CachedText211();
     viewSeparator.Size = new Size(120, 6);
     // saveLogMenuItem
     saveLogMenuItem.Image = ImageResources.GetSaveBitmap();
     saveLogMenuItem.Name = StringTables.StringTable.CachedText212();
     saveLogMenuItem.Size = new Size(123, 22);
     saveLogMenuItem.Text = StringTables.StringTable.CachedText213();
     saveLogMenuItem.Click += new EventHandler(this.SaveLogMenuItem_Click);
     // helpMenuItem
     helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
      aboutMenuItem
     });
     helpMenuItem.Name = StringTables.StringTable.CachedText214();
     helpMenuItem.Size = new Size(44, 20);
     helpMenuItem.Text = StringTables.StringTable.CachedText215();
     // aboutMenuItem
     aboutMenuItem.Image = ImageResources.GetInfoBitmap();
     aboutMenuItem.Name = StringTables.StringTable.CachedText216();
     aboutMenuItem.Size = new Size(168, 22);
     aboutMenuItem.Text = StringTables.StringTable.CachedText217();
     aboutMenuItem.Click += new EventHandler(AboutMenuItem_Click);

     // statusBar
     statusBar.Items.AddRange(new ToolStripItem[] {
      statusLabel
     });
     statusBar.Location = new Point(0, 349);
     statusBar.Name = StringTables.StringTable.CachedText218();
     statusBar.Size = new Size(790, 22);
     statusBar.TabIndex = 1;
     statusBar.Text = StringTables.StringTable.CachedText218();
     // statusLabel
     statusLabel.BackColor = Color.Transparent;
     statusLabel.Name = StringTables.StringTable.CachedText219();
     statusLabel.Size = new Size(0, 17);

     // toolBar
     toolBar.Items.AddRange(new ToolStripItem[] { openButton, closeButton, toolSeparator, showLogButton, saveLogButton });
     toolBar.Location = new Point(0, 24);
     toolBar.Name = StringTables.StringTable.CachedText220();
     toolBar.Size = new Size(790, 25);
     toolBar.TabIndex = 2;
     toolBar.Text = StringTables.StringTable.CachedText220();
     // openButton
     openButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
     openButton.Image = ImageResources.GetOpenBitmap();
     openButton.ImageTransparentColor = Color.Magenta;
     openButton.Name = StringTables.StringTable.CachedText221();
     openButton.Size = new Size(23, 22);
     openButton.Text = StringTables.StringTable.CachedText222();
     openButton.Click += new EventHandler(OpenButton_Click);
     // closeButton
     closeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
     closeButton.Image = ImageResources.GetCloseBitmap();
     closeButton.ImageTransparentColor = Color.Magenta;
     closeButton.Name = StringTables.StringTable.CachedText223();
     closeButton.Size = new Size(23, 22);
     closeButton.Text = StringTables.StringTable.CachedText224();
     closeButton.Click += new EventHandler(CloseButton_Click);
     // toolSeparator
     toolSeparator.Name = StringTables.StringTable.CachedText225();
     toolSeparator.Size = new Size(6, 25);
     // showLogButton
     showLogButton.CheckOnClick = true;
     showLogButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
     showLogButton.Image = ImageResources.GetLogBitmap();
     showLogButton.ImageTransparentColor = Color.Magenta;
     showLogButton.Name = StringTables.StringTable.CachedText226();
     showLogButton.Size = new Size(23, 22);
     showLogButton.Text = StringTables.StringTable.CachedText227();
     showLogButton.Click += new EventHandler(ShowLogButton_Click);
     // saveLogButton
     saveLogButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
     saveLogButton.Image = ImageResources.GetSaveBitmap();
     saveLogButton.ImageTransparentColor = Color.Magenta;
     saveLogButton.Name = StringTables.StringTable.CachedText228();
     saveLogButton.Size = new Size(23, 22);
     saveLogButton.Text = StringTables.StringTable.CachedText229();
     saveLogButton.Click += new EventHandler(SaveLogButton_Click);

     // mainSplit
     mainSplit.FixedPanel = FixedPanel.Panel1;
     mainSplit.Dock = DockStyle.Fill;
     mainSplit.IsSplitterFixed = true;
     mainSplit.Location = new Point(0, 49);
     mainSplit.Name = StringTables.StringTable.CachedText230();
     mainSplit.Orientation = Orientation.Horizontal;
     mainSplit.Panel1.Controls.Add(scriptPanel);
     mainSplit.Panel2.Controls.Add(workSplit);
     mainSplit.Size = new Size(790, 300);
     mainSplit.SplitterDistance = 60;
     mainSplit.TabIndex = 3;

     // scriptPanel
     scriptPanel.BackColor = Color.WhiteSmoke;
     scriptPanel.Controls.Add(scriptCaptionLabel);
     scriptPanel.Controls.Add(scriptNameLabel);
     scriptPanel.Controls.Add(codesCaptionLabel);
     scriptPanel.Controls.Add(scriptCodesLabel);
     scriptPanel.Dock = DockStyle.Fill;
     scriptPanel.Location = new Point(0, 0);
     scriptPanel.Margin = new Padding(10);
     scriptPanel.Name = StringTables.StringTable.CachedText231();
     scriptPanel.Padding = new Padding(10);
     scriptPanel.Size = new Size(790, 60);
     scriptPanel.TabIndex = 0;
     // scriptCaptionLabel
     scriptCaptionLabel.AutoSize = true;
     scriptCaptionLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
     scriptCaptionLabel.Location = new Point(13, 10);
     scriptCaptionLabel.Name = StringTables.StringTable.CachedText233();
     scriptCaptionLabel.Padding = new Padding(4);
     scriptCaptionLabel.Size = new Size(69, 21);
     scriptCaptionLabel.TabIndex = 0;
     scriptCaptionLabel.Text = StringTables.StringTable.CachedText234();
     // scriptNameLabel
     scriptNameLabel.AutoSize = true;
     scriptNameLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
     scriptNameLabel.Location = new Point(88, 10);
     scriptNameLabel.Name = StringTables.StringTable.CachedText235();
     scriptNameLabel.Padding = new Padding(4);
     scriptNameLabel.Size = new Size(53, 21);
     scriptNameLabel.TabIndex = 1;
     scriptNameLabel.Text = StringTables.StringTable.CachedText236();
     // codesCaptionLabel
     codesCaptionLabel.AutoSize = true;
     codesCaptionLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
     codesCaptionLabel.Location = new Point(147, 10);
     codesCaptionLabel.Name = StringTables.StringTable.CachedText237();
     codesCaptionLabel.Padding = new Padding(4);
     codesCaptionLabel.Size = new Size(100, 21);
     codesCaptionLabel.TabIndex = 2;
     codesCaptionLabel.Text = StringTables.StringTable.CachedText238();
     // scriptCodesLabel
     scriptCodesLabel.AutoSize = true;
     scriptCodesLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
     scriptCodesLabel.Location = new Point(253, 10);
     scriptCodesLabel.Name = StringTables.StringTable.CachedText239();
     scriptCodesLabel.Padding = new Padding(4);
     scriptCodesLabel.Size = new Size(53, 21);
     scriptCodesLabel.TabIndex = 3;
     scriptCodesLabel.Text = StringTables.StringTable.CachedText236();

     // workSplit
     workSplit.BackColor = Color.LightGray;
     workSplit.Dock = DockStyle.Fill;
     workSplit.Location = new Point(0, 0);
     workSplit.Name = StringTables.StringTable.CachedText240();
     workSplit.Panel1.Controls.Add(devicePanel);
     workSplit.Panel2.Controls.Add(logTextBox);
     workSplit.Size = new Size(790, 236);
     workSplit.SplitterDistance = 230;
     workSplit.TabIndex = 0;

     // devicePanel
     devicePanel.Controls.Add(devicePicture);
     devicePanel.Controls.Add(deviceCaptionLabel);
     devicePanel.Controls.Add(deviceNameLabel);
     devicePanel.Controls.Add(primaryPicture);
     devicePanel.Controls.Add(primaryCaptionLabel);
     devicePanel.Controls.Add(primaryCodeLabel);
     devicePanel.Controls.Add(secondaryPicture);
     devicePanel.Controls.Add(secondaryCaptionLabel);
     devicePanel.Controls.Add(secondaryCodeLabel);
     devicePanel.Controls.Add(retrieveButton);
     devicePanel.Controls.Add(flashButton);
     devicePanel.BackColor = Color.WhiteSmoke;
     devicePanel.Dock = DockStyle.Fill;
     devicePanel.Location = new Point(0, 0);
     devicePanel.Margin = new Padding(10);
     devicePanel.Name = StringTables.StringTable.CachedText241();
     devicePanel.Padding = new Padding(10);
     devicePanel.Size = new Size(230, 236);
     devicePanel.TabIndex = 0;
     // devicePicture
     devicePicture.Image = ImageResources.GetUnknownBitmap();
     devicePicture.Location = new Point(13, 13);
     devicePicture.Name = StringTables.StringTable.CachedText242();
     devicePicture.Size = new Size(16, 16);
     devicePicture.SizeMode = PictureBoxSizeMode.AutoSize;
     devicePicture.TabIndex = 8;
     devicePicture.TabStop = false;
     // deviceCaptionLabel
     deviceCaptionLabel.AutoSize = true;
     deviceCaptionLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
     deviceCaptionLabel.Location = new Point(35, 10);
     deviceCaptionLabel.Name = StringTables.StringTable.CachedText243();
     deviceCaptionLabel.Padding = new Padding(4);
     deviceCaptionLabel.Size = new Size(63, 21);
     deviceCaptionLabel.TabIndex = 2;
     deviceCaptionLabel.Text = StringTables.StringTable.CachedText244();
     // deviceNameLabel
     deviceNameLabel.AutoSize = true;
     deviceNameLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
     deviceNameLabel.Location = new Point(104, 10);
     deviceNameLabel.Name = StringTables.StringTable.CachedText245();
     deviceNameLabel.Padding = new Padding(4);
     deviceNameLabel.Size = new Size(53, 21);
     deviceNameLabel.TabIndex = 3;
     deviceNameLabel.Text = StringTables.StringTable.CachedText236();
     // primaryPicture
     primaryPicture.Image = ImageResources.GetUnknownBitmap();
     primaryPicture.Location = new Point(163, 13);
     primaryPicture.Name = StringTables.StringTable.CachedText246();
     primaryPicture.Size = new Size(16, 16);
     primaryPicture.SizeMode = PictureBoxSizeMode.AutoSize;
     primaryPicture.TabIndex = 9;
     primaryPicture.TabStop = false;
     // primaryCaptionLabel
     primaryCaptionLabel.AutoSize = true;
     primaryCaptionLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
     primaryCaptionLabel.Location = new Point(13, 32);
     primaryCaptionLabel.Name = StringTables.StringTable.CachedText247();
     primaryCaptionLabel.Padding = new Padding(4);
     primaryCaptionLabel.Size = new Size(56, 21);
     primaryCaptionLabel.TabIndex = 4;
     primaryCaptionLabel.Text = StringTables.StringTable.CachedText248();
     // primaryCodeLabel
     primaryCodeLabel.AutoSize = true;
     primaryCodeLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
     primaryCodeLabel.Location = new Point(75, 32);
     primaryCodeLabel.Name = StringTables.StringTable.CachedText249();
     primaryCodeLabel.Padding = new Padding(4);
     primaryCodeLabel.Size = new Size(53, 21);
     primaryCodeLabel.TabIndex = 5;
     primaryCodeLabel.Text = StringTables.StringTable.CachedText236();
     // secondaryPicture
     secondaryPicture.Image = ImageResources.GetUnknownBitmap();
     secondaryPicture.Location = new Point(134, 35);
     secondaryPicture.Name = StringTables.StringTable.CachedText250();
     secondaryPicture.Size = new Size(16, 16);
     secondaryPicture.SizeMode = PictureBoxSizeMode.AutoSize;
     secondaryPicture.TabIndex = 10;
     secondaryPicture.TabStop = false;
     // secondaryCaptionLabel
     secondaryCaptionLabel.AutoSize = true;
     secondaryCaptionLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
     secondaryCaptionLabel.Location = new Point(156, 32);
     secondaryCaptionLabel.Name = StringTables.StringTable.CachedText251();
     secondaryCaptionLabel.Padding = new Padding(4);
     secondaryCaptionLabel.Size = new Size(61, 21);
     secondaryCaptionLabel.TabIndex = 6;
     secondaryCaptionLabel.Text = StringTables.StringTable.CachedText252();
     // secondaryCodeLabel
     secondaryCodeLabel.AutoSize = true;
     secondaryCodeLabel.Font = new Font(StringTables.StringTable.CachedText232(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
     secondaryCodeLabel.Location = new Point(13, 54);
     secondaryCodeLabel.Name = StringTables.StringTable.CachedText018();
     secondaryCodeLabel.Padding = new Padding(4);
     secondaryCodeLabel.Size = new Size(53, 21);
     secondaryCodeLabel.TabIndex = 7;
     secondaryCodeLabel.Text = StringTables.StringTable.CachedText236();
     // retrieveButton
     retrieveButton.Image = ImageResources.GetRetrieveBitmap();
     retrieveButton.ImageAlign = ContentAlignment.MiddleLeft;
     retrieveButton.Location = new Point(79, 84);
     retrieveButton.Margin = new Padding(10, 30, 10, 3);
     retrieveButton.Name = StringTables.StringTable.CachedText253();
     retrieveButton.Size = new Size(85, 34);
     retrieveButton.TabIndex = 11;
     retrieveButton.Text = StringTables.StringTable.CachedText254();
     retrieveButton.TextAlign = ContentAlignment.MiddleRight;
     retrieveButton.UseVisualStyleBackColor = true;
     retrieveButton.Click += new EventHandler(RetrieveButton_Click);
     // flashButton
     flashButton.Image = ImageResources.GetFlashBitmap();
     flashButton.ImageAlign = ContentAlignment.MiddleLeft;
     flashButton.Location = new Point(20, 151);
     flashButton.Margin = new Padding(10, 30, 10, 3);
     flashButton.Name = StringTables.StringTable.CachedText255();
     flashButton.Size = new Size(85, 34);
     flashButton.TabIndex = 12;
     flashButton.Text = StringTables.StringTable.CachedText256();
     flashButton.TextAlign = ContentAlignment.MiddleRight;
     flashButton.UseVisualStyleBackColor = true;
     flashButton.Click += new EventHandler(FlashButton_Click);

     // logTextBox
     logTextBox.BackColor = Color.White;
     logTextBox.Dock = DockStyle.Fill;
     logTextBox.Location = new Point(0, 0);
     logTextBox.Multiline = true;
     logTextBox.Name = StringTables.StringTable.CachedText257();
     logTextBox.ReadOnly = true;
     logTextBox.ScrollBars = ScrollBars.Vertical;
     logTextBox.Size = new Size(556, 236);
     logTextBox.TabIndex = 1;

     // hiddenListView
     hiddenListView.Location = new Point(406, 0);
     hiddenListView.Name = StringTables.StringTable.CachedText258();
     hiddenListView.Size = new Size(8, 8);
     hiddenListView.TabIndex = 4;
     hiddenListView.UseCompatibleStateImageBehavior = false;

     // MainForm2
     AutoScaleDimensions = new SizeF(6, 13);
     AutoScaleMode = AutoScaleMode.Font;
     BackColor = Color.Silver;
     ClientSize = new Size(790, 371);
     Controls.Add(hiddenListView);
     Controls.Add(mainSplit);
     Controls.Add(toolBar);
     Controls.Add(statusBar);
     Controls.Add(mainMenu);
     Name = StringTables.StringTable.CachedText259();
     MainMenuStrip = mainMenu;
     Text = StringTables.StringTable.CachedText260();
     Load += new EventHandler(MainForm2_Load);

     mainMenu.ResumeLayout(false);
     mainMenu.PerformLayout();
     statusBar.ResumeLayout(false);
     statusBar.PerformLayout();
     toolBar.ResumeLayout(false);
     toolBar.PerformLayout();
     mainSplit.Panel1.ResumeLayout(false);
     mainSplit.Panel2.ResumeLayout(false);
     mainSplit.ResumeLayout(false);

     scriptPanel.ResumeLayout(false);
     scriptPanel.PerformLayout();

     workSplit.Panel1.ResumeLayout(false);
     workSplit.Panel2.ResumeLayout(false);
     workSplit.Panel2.PerformLayout();
     workSplit.ResumeLayout(false);

     devicePanel.ResumeLayout(false);
     devicePanel.PerformLayout();
     ((ISupportInitialize)devicePicture).EndInit();
     ((ISupportInitialize)primaryPicture).EndInit();
     ((ISupportInitialize)secondaryPicture).EndInit();

     ResumeLayout(false);
     PerformLayout();
    }

    /// <summary>
    /// Read only by UpdateView; it starts true, so the log pane begins expanded and the show-log
    /// button checked.
    /// </summary>
    private Boolean logVisible = true;

    /// <summary>Initializes a new instance of the MainForm2 class.</summary>
    public MainForm2() { InitializeComponent(); }

    /// <summary>Handlers the Form Load Event.</summary>
    ///<param name="sender">Sender.</param>
    ///<param name="e">Args.</param>
    private void MainForm2_Load(Object sender, EventArgs e) {
     String version = System.Reflection.Assembly.
      GetExecutingAssembly().GetName().Version.ToString();

     Text = StringTables.StringTable.CachedText261() + version.Substring(0, version.Length - (version.Split('.')[3].Length + 1));

     // The logger is built first because the script reader and scanner take it in their
     // constructors.
     logger = new ILogger(logTextBox); logger.Write(Text);
     statusWriter = new StatusBarWriter(statusLabel); statusWriter.SetText(StringTables.StringTable.CachedText262());
     scriptReader = new ScriptFileReader(logger);

     scanner = new DeviceScanner(logger);
     // Scanning before the first UpdateView lets the initial view show a device, if one is found.
     scanner.Scan();

     // A flow break moves the next control to a new row, so the script codes start on a second
     // line.
     scriptPanel.SetFlowBreak(scriptNameLabel, true);

     // These breaks put the device, primary code and secondary code groups on separate rows, with
     // the buttons below.
     devicePanel.SetFlowBreak(deviceNameLabel, true);
     devicePanel.SetFlowBreak(primaryCodeLabel, true);
     devicePanel.SetFlowBreak(secondaryCodeLabel, true);

     // Draw
     UpdateView();
    }

    /// <summary>
    /// The reader's state changes, so the view is redrawn to update labels and the close and flash
    /// buttons.
    /// </summary>
    private void OpenMenuItem_Click(Object sender, EventArgs e) { scriptReader.BrowseAndLoad(); UpdateView(); } // Open
    private void CloseMenuItem_Click(Object sender, EventArgs e) { scriptReader.Unload(); UpdateView(); } // Close

    /// <summary>
    /// UpdateView collapses or restores the log pane and syncs the menu check image and button
    /// state with this flag.
    /// </summary>
    private void ShowLogMenuItem_Click(Object sender, EventArgs e) { logVisible = !logVisible; UpdateView(); }
    /// <summary>
    /// Saving the log is left entirely to the logger.
    /// </summary>
    private void SaveLogMenuItem_Click(Object sender, EventArgs e) { logger.SaveLog(); }

    private void AboutMenuItem_Click(Object sender, EventArgs e) {
     // Shown modally, so the main form stays blocked until the dialog closes; then it is disposed.
     using (AboutForm aboutForm = new AboutForm()) {
      aboutForm.ShowDialog(); // Dialog Open
     }
    }

    /// <summary>
    /// Each toolbar button forwards to the matching menu handler, so both paths behave the same.
    /// </summary>
    private void OpenButton_Click(Object sender, EventArgs e) { OpenMenuItem_Click(sender, e); } // Open
    private void CloseButton_Click(Object sender, EventArgs e) { CloseMenuItem_Click(sender, e); } // Close
    private void ShowLogButton_Click(Object sender, EventArgs e) { ShowLogMenuItem_Click(sender, e); }
    private void SaveLogButton_Click(Object sender, EventArgs e) { SaveLogMenuItem_Click(sender, e); }

    /// <summary>
    /// A fresh scan followed by a redraw refreshes the device labels and icons.
    /// </summary>
    private void RetrieveButton_Click(Object sender, EventArgs e) { scanner.Scan(); UpdateView(); } // Retrieve

    private void FlashButton_Click(Object sender, EventArgs e) {
     // The device is rescanned before flashing so the comparison below uses its current codes, not
     // those from the last redraw.
     scanner.Scan(); UpdateView();
     // This repeats UpdateView's match test: the code labels it just filled from the first match
     // must equal the script's primary and secondary code texts.
     if (scriptReader.IsLoaded() && scanner.GetFirstMatch() != null && primaryCodeLabel.Text == scriptReader.GetPrimaryCodeText() && secondaryCodeLabel.Text == scriptReader.GetSecondaryCodeText()) {
      // The version text gets a separator inserted two characters from its end, so a text like
      // 0102 becomes 01, separator, 02, the same form shown in secondaryCodeLabel.
      logger.Write(StringTables.StringTable.CachedText263() +
       scanner.GetFirstMatch().GetProductId().ToString(StringTables.StringTable.CachedText264()) + StringTables.StringTable.CachedText077() +
       scanner.GetFirstMatch().GetVersionNumber().ToString(StringTables.StringTable.CachedText264()).Insert(scanner.GetFirstMatch().GetVersionNumber().ToString(StringTables.StringTable.CachedText264()).Length - 2, StringTables.StringTable.CachedText069()));
      // The script runs on the first matched device; the two static notice methods are passed in
      // for it to call, and its Boolean result picks the success or error log line.
      if (scriptReader.ExecuteScript(scanner.GetFirstMatch(), ShowFirstNotice, ShowSecondNotice)) {
       logger.Write(StringTables.StringTable.CachedText265());
      } else {
       logger.WriteError(StringTables.StringTable.CachedText266());
      }
     }
    }

    /// <summary>
    /// Every label, icon and enabled flag is derived again from the reader, scanner and logVisible,
    /// so it can be called after any change.
    /// </summary>
    private void UpdateView() {
     Boolean deviceFound = false, primaryMatch = false, secondaryMatch = false;
     closeMenuItem.Enabled = scriptReader.IsLoaded();
     closeButton.Enabled = scriptReader.IsLoaded();
     workSplit.Panel2Collapsed = !logVisible;
     showLogButton.Checked = logVisible;
     if (logVisible) {
      showLogMenuItem.Image = ImageResources.GetCheckBitmap();
      showLogButton.Text = StringTables.StringTable.CachedText267();
     } else {
      showLogMenuItem.Image = null;
      showLogButton.Text = StringTables.StringTable.CachedText227();
     }
     // The device label prefers a matched device's product name, then the first entry's path, and
     // otherwise the placeholder text.
     if (scanner.GetFirstMatch() != null) {
      deviceNameLabel.Text = scanner.GetFirstMatch().GetChannel().GetProductName();
      primaryCodeLabel.Text = scanner.GetFirstMatch().GetProductId().ToString(StringTables.StringTable.CachedText264());
      secondaryCodeLabel.Text = scanner.GetFirstMatch().GetVersionNumber().ToString(StringTables.StringTable.CachedText264()).Insert(scanner.GetFirstMatch().GetVersionNumber().ToString(StringTables.StringTable.CachedText264()).Length - 2, StringTables.StringTable.CachedText069());
     } else if (scanner.GetFirstEntry() != null) {
      deviceNameLabel.Text = scanner.GetFirstEntry().GetPath();
      primaryCodeLabel.Text = StringTables.StringTable.CachedText236();
      secondaryCodeLabel.Text = StringTables.StringTable.CachedText236();
     } else {
      deviceNameLabel.Text = StringTables.StringTable.CachedText236();
      primaryCodeLabel.Text = StringTables.StringTable.CachedText236();
      secondaryCodeLabel.Text = StringTables.StringTable.CachedText236();
     }
     // With a script loaded, each code gets a check or mismatch icon, and the status shows the
     // first failing step: device, primary code, secondary code, or ready.
     if (scriptReader.IsLoaded()) {
      scriptNameLabel.Text = scriptReader.GetFileName();
      scriptCodesLabel.Text = scriptReader.GetPrimaryCodeText() + StringTables.StringTable.CachedText077() + scriptReader.GetSecondaryCodeText();
      if (scanner.GetFirstMatch() != null) {
       devicePicture.Image = ImageResources.GetCheckBitmap();
       deviceFound = true;
       if (primaryCodeLabel.Text == scriptReader.GetPrimaryCodeText()) {
        primaryPicture.Image = ImageResources.GetCheckBitmap();
        primaryMatch = true;
       } else {
        primaryPicture.Image = ImageResources.GetMismatchBitmap();
       }
       if (secondaryCodeLabel.Text == scriptReader.GetSecondaryCodeText()) {
        secondaryPicture.Image = ImageResources.GetCheckBitmap();
        secondaryMatch = true;
       } else {
        secondaryPicture.Image = ImageResources.GetMismatchBitmap();
       }
      } else {
       // An entry without a match counts as a found device, but its codes cannot be compared, so
       // both code icons show unknown.
       if (scanner.GetFirstEntry() != null) {
        devicePicture.Image = ImageResources.GetCheckBitmap();
        deviceFound = true;
       } else {
        devicePicture.Image = ImageResources.GetUnknownBitmap();
       }
       primaryPicture.Image = ImageResources.GetUnknownBitmap();
       secondaryPicture.Image = ImageResources.GetUnknownBitmap();

      }
      if (!deviceFound) {
       statusLabel.Text = StringTables.StringTable.CachedText268();
      } else if (!primaryMatch) {
       statusLabel.Text = StringTables.StringTable.CachedText269();
      } else if (!secondaryMatch) {
       statusLabel.Text = StringTables.StringTable.CachedText270();
      } else {
       statusLabel.Text = StringTables.StringTable.CachedText271();
      }
     } else {
      // Without a script the code icons show info when a match exists, since its codes are shown
      // but there is nothing to compare them with, and a cross otherwise.
      scriptNameLabel.Text = StringTables.StringTable.CachedText236();
      scriptCodesLabel.Text = StringTables.StringTable.CachedText236();
      if (scanner.GetFirstEntry() != null) {

       devicePicture.Image = ImageResources.GetCheckBitmap();
       deviceFound = true;
      } else {
       devicePicture.Image = ImageResources.GetCrossBitmap();
      }
      if (scanner.GetFirstMatch() != null) {

       primaryPicture.Image = ImageResources.GetInfoBitmap();
       secondaryPicture.Image = ImageResources.GetInfoBitmap();
      } else {
       primaryPicture.Image = ImageResources.GetCrossBitmap();
       secondaryPicture.Image = ImageResources.GetCrossBitmap();
      }
      statusLabel.Text = StringTables.StringTable.CachedText272();
     }
     // Enable flash button
     if (deviceFound && primaryMatch && secondaryMatch) {
      // Reached only with a loaded script, a matched device and both codes equal; without a script
      // both match flags stay false.
      flashButton.Enabled = true;
     } else {
      flashButton.Enabled = false;
     }
    }

    /// <summary>
    /// Passed to ExecuteScript as a callback; it and ShowSecondNotice share the same caption.
    /// </summary>
    private static void ShowFirstNotice() {
     MessageBox.Show(StringTables.StringTable.CachedText273(), StringTables.StringTable.CachedText274());
    }

    private static void ShowSecondNotice() {
     MessageBox.Show(StringTables.StringTable.CachedText275(), StringTables.StringTable.CachedText274());
    }

    // Exit
    private void ExitMenuItem_Click(Object sender, EventArgs e) {
     // Closing the main form ends it; Dispose then frees the container's components.
     Close();
    }
  }
}
