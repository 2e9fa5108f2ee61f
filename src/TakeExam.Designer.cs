namespace Exam_Center
{
    partial class TakeExam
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TakeExam));
            this.pnl_dock = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_questionPaper = new System.Windows.Forms.FlowLayoutPanel();
            this.pnl_question = new System.Windows.Forms.Panel();
            this.btn_fontChange = new System.Windows.Forms.Button();
            this.lbl_currentQuestion = new System.Windows.Forms.TextBox();
            this.lbl_questionNumber = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btn_previous = new System.Windows.Forms.Button();
            this.btn_submit = new System.Windows.Forms.Button();
            this.btn_next = new System.Windows.Forms.Button();
            this.lbl_timer = new System.Windows.Forms.Label();
            this.myTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.pnl_question.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_dock
            // 
            this.pnl_dock.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_dock.Location = new System.Drawing.Point(126, 90);
            this.pnl_dock.Name = "pnl_dock";
            this.pnl_dock.Size = new System.Drawing.Size(817, 530);
            this.pnl_dock.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pnl_questionPaper);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(120, 681);
            this.panel1.TabIndex = 6;
            // 
            // pnl_questionPaper
            // 
            this.pnl_questionPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_questionPaper.AutoScroll = true;
            this.pnl_questionPaper.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnl_questionPaper.Location = new System.Drawing.Point(3, 3);
            this.pnl_questionPaper.Name = "pnl_questionPaper";
            this.pnl_questionPaper.Size = new System.Drawing.Size(111, 675);
            this.pnl_questionPaper.TabIndex = 0;
            // 
            // pnl_question
            // 
            this.pnl_question.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_question.AutoSize = true;
            this.pnl_question.BackColor = System.Drawing.Color.White;
            this.pnl_question.Controls.Add(this.btn_fontChange);
            this.pnl_question.Controls.Add(this.lbl_currentQuestion);
            this.pnl_question.Controls.Add(this.lbl_questionNumber);
            this.pnl_question.Location = new System.Drawing.Point(126, 3);
            this.pnl_question.Name = "pnl_question";
            this.pnl_question.Size = new System.Drawing.Size(881, 84);
            this.pnl_question.TabIndex = 7;
            this.pnl_question.Visible = false;
            // 
            // btn_fontChange
            // 
            this.btn_fontChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_fontChange.BackgroundImage = global::Exam_Center.Properties.Resources.shuffle;
            this.btn_fontChange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_fontChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_fontChange.Location = new System.Drawing.Point(776, 9);
            this.btn_fontChange.Name = "btn_fontChange";
            this.btn_fontChange.Size = new System.Drawing.Size(41, 41);
            this.btn_fontChange.TabIndex = 3;
            this.btn_fontChange.UseVisualStyleBackColor = true;
            this.btn_fontChange.Click += new System.EventHandler(this.Btn_fontChange_Click);
            // 
            // lbl_currentQuestion
            // 
            this.lbl_currentQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_currentQuestion.BackColor = System.Drawing.Color.White;
            this.lbl_currentQuestion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbl_currentQuestion.Enabled = false;
            this.lbl_currentQuestion.Font = new System.Drawing.Font("Calibri", 13F, System.Drawing.FontStyle.Bold);
            this.lbl_currentQuestion.ForeColor = System.Drawing.Color.Black;
            this.lbl_currentQuestion.Location = new System.Drawing.Point(74, 9);
            this.lbl_currentQuestion.Multiline = true;
            this.lbl_currentQuestion.Name = "lbl_currentQuestion";
            this.lbl_currentQuestion.ReadOnly = true;
            this.lbl_currentQuestion.Size = new System.Drawing.Size(592, 72);
            this.lbl_currentQuestion.TabIndex = 2;
            this.lbl_currentQuestion.EnabledChanged += new System.EventHandler(this.lbl_currentQuestion_EnabledChanged);
            this.lbl_currentQuestion.TextChanged += new System.EventHandler(this.lbl_currentQuestion_TextChanged);
            // 
            // lbl_questionNumber
            // 
            this.lbl_questionNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_questionNumber.Font = new System.Drawing.Font("Calibri", 13F);
            this.lbl_questionNumber.ForeColor = System.Drawing.Color.DarkGray;
            this.lbl_questionNumber.Location = new System.Drawing.Point(6, 9);
            this.lbl_questionNumber.Name = "lbl_questionNumber";
            this.lbl_questionNumber.Size = new System.Drawing.Size(62, 22);
            this.lbl_questionNumber.TabIndex = 1;
            this.lbl_questionNumber.Text = "Q#";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btn_previous);
            this.panel4.Controls.Add(this.btn_submit);
            this.panel4.Controls.Add(this.btn_next);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(120, 626);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(835, 55);
            this.panel4.TabIndex = 8;
            // 
            // btn_previous
            // 
            this.btn_previous.BackColor = System.Drawing.Color.Moccasin;
            this.btn_previous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_previous.Font = new System.Drawing.Font("Calibri", 11F);
            this.btn_previous.Location = new System.Drawing.Point(16, 3);
            this.btn_previous.Name = "btn_previous";
            this.btn_previous.Size = new System.Drawing.Size(75, 31);
            this.btn_previous.TabIndex = 2;
            this.btn_previous.Text = "Previous";
            this.btn_previous.UseVisualStyleBackColor = false;
            this.btn_previous.Visible = false;
            this.btn_previous.Click += new System.EventHandler(this.btn_previous_Click);
            // 
            // btn_submit
            // 
            this.btn_submit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_submit.BackColor = System.Drawing.Color.ForestGreen;
            this.btn_submit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_submit.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Bold);
            this.btn_submit.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btn_submit.Location = new System.Drawing.Point(748, 3);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(75, 31);
            this.btn_submit.TabIndex = 1;
            this.btn_submit.Text = "Submit";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Visible = false;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // btn_next
            // 
            this.btn_next.BackColor = System.Drawing.Color.Honeydew;
            this.btn_next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_next.Font = new System.Drawing.Font("Calibri", 11F);
            this.btn_next.Location = new System.Drawing.Point(113, 3);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(75, 31);
            this.btn_next.TabIndex = 0;
            this.btn_next.Text = "Next";
            this.btn_next.UseVisualStyleBackColor = false;
            this.btn_next.Visible = false;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // lbl_timer
            // 
            this.lbl_timer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_timer.AutoSize = true;
            this.lbl_timer.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_timer.ForeColor = System.Drawing.Color.Blue;
            this.lbl_timer.Location = new System.Drawing.Point(798, 0);
            this.lbl_timer.Name = "lbl_timer";
            this.lbl_timer.Size = new System.Drawing.Size(54, 18);
            this.lbl_timer.TabIndex = 3;
            this.lbl_timer.Text = "Timer : ";
            this.lbl_timer.Visible = false;
            this.lbl_timer.Click += new System.EventHandler(this.lbl_timer_Click);
            // 
            // myTimer
            // 
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 1000;
            // 
            // toolTip
            // 
            this.toolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTip_Popup);
            // 
            // TakeExam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(955, 681);
            this.Controls.Add(this.lbl_timer);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.pnl_question);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnl_dock);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TakeExam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Vallelio Office Test";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TakeExam_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.TakeExam_ResizeEnd);
            this.Resize += new System.EventHandler(this.TakeExam_Resize);
            this.panel1.ResumeLayout(false);
            this.pnl_question.ResumeLayout(false);
            this.pnl_question.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnl_question;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbl_timer;
        private System.Windows.Forms.Button btn_previous;
        private System.Windows.Forms.Button btn_submit;
        private System.Windows.Forms.Button btn_next;
        private System.Windows.Forms.Timer myTimer;
        private System.Windows.Forms.Label lbl_questionNumber;
        private System.Windows.Forms.TextBox lbl_currentQuestion;
        private System.Windows.Forms.FlowLayoutPanel pnl_questionPaper;
        private System.Windows.Forms.Button btn_fontChange;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
