/*
 * Runs one timed exam in a maximised window. The constructor parses the question paper into three
 * index-aligned lists and builds one numbered round button per question. It copies the answer
 * template and docks Excel or Word into pnl_dock through a Docker, then startExam shows the
 * controls and starts a one-second countdown. Next, Previous and the numbered buttons move
 * currentRow, recolour buttons and hand focus back to the docked window; Submit or reaching zero
 * calls showResults, which reads the answer back, undocks and opens a Result form. Closing goes
 * through terminate, which undocks and deletes every path in Global.finalCleanUpList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Management;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Threading.Tasks;


namespace Exam_Center
{
    public partial class TakeExam : Form, IMessageFilter
    {
        /// <summary>
        /// Owns the docked Excel or Word window; set to null once undocked, so terminate can run
        /// more than once without undocking twice.
        /// </summary>
        private Docker dock;
        /// <summary>
        /// Seconds left in the exam; TimerEventProcessor subtracts one per tick and reaching 0 ends
        /// the exam.
        /// </summary>
        private int time;
        /// <summary>
        /// Either APP_EXCEL or APP_WORD; every branch on it ignores any other value.
        /// </summary>
        private int application;
        
        public Panel pnl_dock;
        /// <summary>
        /// questions, marks and operation are filled together from the same parsed line, so index i
        /// in each refers to question i; Result receives all three.
        /// </summary>
        private List<string> questions = new List<string>();
        private List<string> marks = new List<string>();
        private List<string> operation = new List<string>();

        /// <summary>
        /// Zero-based index of the question on screen; the matching button is
        /// questionBox[currentRow] and its label shows currentRow + 1.
        /// </summary>
        private int currentRow;
        /// <summary>
        /// Round buttons in question order, so a question index is also a button index for
        /// setButtonColor.
        /// </summary>
        private List<Button> questionBox = new List<Button>();
        private PrivateFontCollection fonts = new PrivateFontCollection();
        
        /// <summary>
        /// Colours that setButtonColor(…, OLD) restores; DONE overwrites them and openSheet/openDoc
        /// reset them to the grey of an unvisited button.
        /// </summary>
        private Color previousBack, previousFore;

        /// <summary>
        /// Colour states for setButtonColor; OLD and PENDING are also returned by openSheet and
        /// openDoc as error codes when docking throws.
        /// </summary>
        private const int ACTIVE = 10;
        private const int DONE = 11;
        private const int PENDING = 13;
        private const int OLD = 14;

        private const int APP_EXCEL = Global.EXCEL;
        private const int APP_WORD = Global.WORD;
        
        #region Change-Related
        readonly private string questionPaper;
        readonly private string answerPaper;
        readonly private string template;
        private bool change = false;
        Font myFont; 
        #endregion

        /// <summary>
        /// Win32 GDI call that adds a font from a memory block to this process; pcFonts receives
        /// how many fonts were added.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

        #region Winform Overriden Methods
        /// <summary>
        /// examTime is in seconds, so the default of 600 gives ten minutes.
        /// </summary>
        public TakeExam(int application, string templateLocation, string answerLocation, string questionLocation, int examTime = 600)
        {
            // The three paths are queued for deletion before anything else, so even the early
            // return below leaves them to the final clean-up.
            Global.finalCleanUpList.Add(templateLocation);
            Global.finalCleanUpList.Add(answerLocation);
            Global.finalCleanUpList.Add(questionLocation);

            // Only one copy of this executable may run a test; the return happens before
            // InitializeComponent, so no controls exist on that path.
            if (AnotherInstanceExists())
            {
                MessageBox.Show("You cannot take more than one test at same time. Please complete previous one.",
                    "Only one test is allowed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            time = examTime;
            questionPaper = questionLocation; answerPaper = answerLocation; template = templateLocation;

            SplashForm.ShowSplashScreen("Exam content is being loaded, please wait...");
            // Loading Stuff
            InitializeComponent();
            // Registers PreFilterMessage for every message this application's loop dispatches,
            // letting the form swallow certain key presses.
            Application.AddMessageFilter(this);
            // Kept hidden while the splash screen is up; it is shown only after the docked
            // application opened successfully.
            this.Visible = false;
            dock = new Docker(this, application);
            // Stays -1 if application is neither Excel nor Word, which then goes to
            // Error.handleError.
            int r = -1;
            this.application = application;
            Utility.InitCustomLabelFont();
            lbl_currentQuestion.Font = new Font("Consolas", 14, FontStyle.Bold);
            lbl_currentQuestion.ForeColor = Color.DarkSlateBlue;
            if (application == APP_EXCEL)
            {
                r = openSheet();
            }
            else if (application == APP_WORD)
            {
                r = openDoc("");
            }
            SplashForm.CloseForm();
            if (r == Global.ExitCode.SUCCESS)
            {
                toolTip.Show("Change font if you are unable to read certain English Words", btn_fontChange);
                this.Show();
                Activate();
                pnl_questionPaper.Visible = false;
            }
            else
            {
                Error.handleError(r);
            }

            // Runs whether or not loading succeeded, so the timer also starts after an error
            // reported by Error.handleError.
            startExam(null, null);
            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
                this.Focus();
            }
        }

        /// <summary>
        /// Another instance is one with the same process name and main module path but a different
        /// process id.
        /// </summary>
        public static bool AnotherInstanceExists()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processes)
            {
                if (process.MainModule.FileName == currentProcess.MainModule.FileName &&
                    process.Id != currentProcess.Id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tick handler, attached once per startExam call. Example: time 600 becomes 599 and shows
        /// "Timer: 9:59"; time 65 shows "Timer: 1:05", with seconds below 10 padded with a leading
        /// zero.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            time -= 1;
            lbl_timer.Text = "Timer: " + (time / 60).ToString() + ":" + ((time%60) >= 10 ? (time%60).ToString() : "0"+(time%60).ToString());
            // The timer is stopped before the message box, so no further ticks decrement time
            // while the box is open.
            if(time == 0)
            {
                myTimer.Stop();
                MessageBox.Show("Time's Up!");
                showResults();
            }
        }

        /// <summary>
        /// Returning true drops the key press before any control sees it. ModifierKeys must equal
        /// Control or Alt alone, so Ctrl+Shift+S is not caught by the first branch; F12 is blocked
        /// with any combination other than Control alone or Alt alone.
        /// </summary>
        public bool PreFilterMessage(ref Message objMessage)
        {
            if (objMessage.Msg == Convert.ToInt32(WindowsMessages.WM_KEYDOWN))
            {
                Keys keyCode = (Keys)(int)objMessage.WParam;
                if (ModifierKeys == Keys.Control)
                {
                    if (keyCode == Keys.S || keyCode == Keys.O || keyCode == Keys.W) return true;
                }
                else if (ModifierKeys == Keys.Alt)
                {
                    if (keyCode == Keys.F8) return true;
                }
                else
                {
                    if (keyCode ==  Keys.F12) return true;
                }
            }
            
            return false;
        }
        #endregion

        #region Open Files and their relevant stuff
        /// <summary>
        /// Parses the question paper, fills the lists and buttons, then clones the Excel template
        /// into Global.EXECDIR and docks the copy. Returns 0 when docked, 1 if the copy is missing,
        /// the clone's own code if cloning fails, OLD on a NullReferenceException and PENDING on
        /// any other exception.
        /// </summary>
        private int openSheet()
        {
            int exitCode = 0;
            
            if (exitCode == Global.ExitCode.SUCCESS)
            {
                // Reads Data from a Word Document
                
                List<string> tests = Utility.getWordContents(questionPaper, true);
                if (tests == null)
                {
                    MessageBox.Show("Could not load the contents of question paper");
                    Error.handleError(Error.TERMINATE);
                }
                // Clears the Lists
                questions.Clear();
                marks.Clear();
                operation.Clear();

                foreach (String s in tests)
                {
                    // A usable line has exactly six '~'-separated fields; for "a~What is
                    // 2+2?~b~5~c~SUM" the question is "What is 2+2?", marks "5" and operation
                    // "SUM". Lines with any other field count are skipped.
                    string[] st = s.Split('~');
                    if (st.Length == 6)
                    {
                        questions.Add(st[1]);
                        marks.Add(st[3]);
                        operation.Add(st[5]);
                    }
                }
                
                // Creates Buttons in the pnl_questionPaper
                for (int i = 0; i < questions.Count; i++)
                {
                    RoundButton btn = new RoundButton();
                    btn.Width = 40;
                    btn.Height = 40;
                    btn.Location = new Point(32, 24 + 40 * (i));
                    btn.Font = new Font("Calibri", 11f);
                    btn.BackColor = Color.LightGray;
                    btn.ForeColor = Color.DarkGray;
                    btn.FlatAppearance.BorderSize = 15;
                    btn.FlatAppearance.BorderColor = Color.DarkGray;
                    // The text is the one-based question number; RndBtn_Click parses it back to
                    // find the question index.
                    btn.Text = (i + 1).ToString();
                    btn.Name = "btn_question-" + (i + 1).ToString();
                    questionBox.Add(btn);
                    btn.Click += new EventHandler(RndBtn_Click);
                    pnl_questionPaper.Controls.Add(btn);
                }
                panel1.Visible = true;
                pnl_questionPaper.Visible = true;
                currentRow = 0;
                lbl_questionNumber.Text = "Q#" + (currentRow + 1).ToString();
                // If no line had six fields, questions is empty and there is no question to show.
                if (questions.Count > 0)
                {
                    lbl_currentQuestion.Text = questions[currentRow];
                    setButtonColor(currentRow, ACTIVE);
                }
                // Resets the colours that a later OLD recolouring restores to the grey of an
                // unvisited button.
                previousBack = Color.LightGray; previousFore = Color.DarkGray;


                exitCode = Utility.cloneExcelSheet(out var newFileLocation, answerPaper, template, Global.EXECDIR, true); // Creates copy of a template
                if (exitCode == Global.ExitCode.SUCCESS)
                {
                    if (!File.Exists(newFileLocation))
                    {
                        return 1;
                    }
                    try
                    {
                        dock.dockIt_excelDocument(newFileLocation, "");
                        return 0;
                    }
                    catch (NullReferenceException obex)
                    {
                        Program._logger.Error(obex.ToString());
                        return OLD;
                    }
                    catch (Exception ex)
                    {
                        Program._logger.Error(ex.ToString());
                        return PENDING;
                    }
                    
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                return exitCode;
            }
        }
        /// <summary>
        /// Word counterpart of openSheet with the same return codes; the template copy goes to the
        /// system temp folder and the buttons get a flat black border.
        /// </summary>
        private int openDoc(string location = "")
        {
            int exitCode = 0;
            
            if (exitCode == Global.ExitCode.SUCCESS)
            {
                // Reads Data from a Word Document

                List<string> tests = Utility.getWordContents(questionPaper, false);
                if (tests == null)
                {
                    Error.handleError(Error.TERMINATE);
                }
                // Clears the Lists
                questions.Clear();
                marks.Clear();
                operation.Clear();

                foreach (String s in tests)
                {
                    string[] st = s.Split('~');
                    if (st.Length == 6)
                    {
                        questions.Add(st[1]);
                        marks.Add(st[3]);
                        operation.Add(st[5]);
                    }
                }

                // Creates Buttons in the pnl_questionPaper
                pnl_questionPaper.AutoScroll = true;
                pnl_questionPaper.FlowDirection = FlowDirection.TopDown;

                for (int i = 0; i < questions.Count; i++)
                {
                    RoundButton btn = new RoundButton();
                    btn.Width = 40;
                    btn.Height = 40;
                    btn.Font = new Font("Calibri", 11f);
                    btn.BackColor = Color.LightGray;
                    btn.ForeColor = Color.DarkGray;
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.FlatAppearance.BorderSize = 2;
                    btn.FlatAppearance.BorderColor = Color.Black;
                    btn.Text = (i + 1).ToString();
                    btn.Name = "btn_question-" + (i + 1).ToString();
                    questionBox.Add(btn);
                    btn.Click += new EventHandler(RndBtn_Click);
                    pnl_questionPaper.Controls.Add(btn);
                }
                panel1.Visible = true;
                pnl_questionPaper.AutoScroll = true;
                pnl_questionPaper.FlowDirection = FlowDirection.TopDown;
                pnl_questionPaper.Visible = true;
                currentRow = 0;
                lbl_questionNumber.Text = "Q#" + (currentRow + 1).ToString();
                if (questions.Count > 0)
                {
                    lbl_currentQuestion.Text = questions[currentRow];
                    setButtonColor(currentRow, ACTIVE);
                }
                previousBack = Color.LightGray; previousFore = Color.DarkGray;
                
                exitCode = Utility.cloneWordDocument(out var newFileLocation, answerPaper, template, Path.GetTempPath(), true); // Creates copy of a template
                if (exitCode == Global.ExitCode.SUCCESS)
                {
                    if (!File.Exists(newFileLocation))
                    {
                        return 1;
                    }
                    try
                    {
                        dock.dockIt_wordDocument(newFileLocation);
                        return 0;
                    }
                    catch (NullReferenceException obex)
                    {
                        Program._logger.Error(obex.ToString());
                        return OLD;
                    }
                    catch (Exception ex)
                    {
                        Program._logger.Error(ex.ToString());
                        return PENDING;
                    }
                    
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                return exitCode;
            }
        }
        #endregion

        /// <summary>
        /// Marks the question being left as DONE before switching. Clicking the button of the
        /// current question leaves it in the DONE colours and only refocuses the docked window.
        /// </summary>
        private void RndBtn_Click(object sender, EventArgs e)
        {
            if (sender is RoundButton)
            {
                setButtonColor(currentRow, DONE);
                int newRow = int.Parse(((RoundButton)sender).Text);
                newRow -= 1;
                if (newRow != currentRow)
                {
                    currentRow = newRow;
                    setButtonColor(currentRow, ACTIVE);
                    lbl_questionNumber.Text = "Q#" + (currentRow + 1).ToString();
                    lbl_currentQuestion.Text = questions[currentRow];
                }
                setFocus();
            }
        }

        #region Methods for Coloring Buttons
        /// <summary>
        /// id must be a valid index into questionBox. DONE also records its colours in
        /// previousFore/previousBack so a later OLD call repaints with them; a colour value not
        /// listed here changes nothing.
        /// </summary>
        private void setButtonColor(int id, int color)
        {
            Button tempBtn = questionBox[id];
            if (color == ACTIVE)
            {
                tempBtn.ForeColor = Color.White;
                tempBtn.BackColor = Color.Blue;
            }
            else if (color == DONE)
            {
                tempBtn.ForeColor = previousFore = Color.White;
                tempBtn.BackColor = previousBack = Color.Green;
            }
            else if (color == PENDING)
            {
                tempBtn.ForeColor = previousFore = Color.DarkGray;
                tempBtn.BackColor = previousFore = Color.LightGray;
            }
            else if (color == OLD)
            {
                tempBtn.ForeColor = previousFore;
                tempBtn.BackColor = previousBack;
            }
        }
        #endregion

        #region Controls and Window structure
        /// <summary>
        /// Resize failures inside the docker are only logged, so a bad resize never closes the
        /// exam.
        /// </summary>
        private void TakeExam_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                dock.resizePanel(sender, e);
            }
            catch (Exception ex)
            {
                Program._logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Swallowing these system commands without calling base leaves the window at its current
        /// size; TakeExam_Resize covers size changes that arrive by other routes.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x0112;
            // Win32 (wParam) Parameters for WM_SYSCOMMAND
            const int SC_MAXIMIZE = 0xF030; // Maximize the window
            const int SC_MINIMIZE = 0xF020; // Minimize the window
            const int SC_RESTORE = 0xF120; // Restore a window to it's normal state
            if (m.Msg == WM_SYSCOMMAND && (m.WParam.ToInt32() == SC_MAXIMIZE
                                           || m.WParam.ToInt32() == SC_MINIMIZE
                                           || m.WParam.ToInt32() == SC_RESTORE))
            {
                // to block the resize request
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Only a user-initiated close asks for confirmation; answering No cancels the close.
        /// Closes from code, such as Application.Exit, go straight to terminate.
        /// </summary>
        private void TakeExam_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                using (new CenterWinDialog(this))
                {
                    if (MessageBox.Show("Do you really want to cancel the test?", "Cancel Confirmation",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        terminate();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // Form is closed from code.
                terminate();
            }
        }

        /// <summary>
        /// Finalizer only drops the reference; undocking happens in terminate or showResults.
        /// </summary>
        ~TakeExam()
        {
            dock = null;
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (new CenterWinDialog(this))
            {
                if (MessageBox.Show("Do you really want to cancel the test?", "Cancel Confirmation",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    terminate();
                    // Closing the form from here would ask again, so the program exits.
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Undocks if still docked, then always attempts file clean-up in the finally block. Every
        /// exception is logged and none escapes, so callers such as FormClosing and
        /// Application.Exit continue normally.
        /// </summary>
        private void terminate()
        {
            try
            {
                #region Terminate Word
                if (dock != null)
                {
                    dock.undockIt();
                    dock = null;
                }

                #endregion
            }
            catch (NullReferenceException obex)
            {
                Program._logger.Warning(obex.ToString());
            }
            catch (Exception ex)
            {
                Program._logger.Error(ex.ToString());
            }
            finally
            {
                try
                {
                    FileUtil.filesCleanUp(Global.finalCleanUpList, null);
                }
                catch (Exception ex)
                {
                    Program._logger.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// showResults runs first because it still needs the docked application to read the answer
        /// before the source files are removed.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            showResults();
            Program._logger.Information("Showing results. Deleting source files");
            FileUtil.filesCleanUp(Global.finalCleanUpList, null);
        }

        /// <summary>
        /// Order matters: getSheet or getDocument must read the answer before undockIt, and dock
        /// becomes null afterwards, so setFocus or another showResults call would then have no
        /// docker to use.
        /// </summary>
        private void showResults()
        {
            // Resets the countdown so a later tick cannot reach zero again and call showResults a
            // second time.
            time = 600;
            if (application == APP_EXCEL)
            {
                dock.getSheet();
            }
            else if (application == APP_WORD)
            {
                dock.getDocument();
            }

            dock.undockIt();

            #region Removing Docked Application

            dock = null;

            #endregion

            myTimer.Stop();
            pnl_questionPaper.Visible = false;
            lbl_timer.Visible = false;
            pnl_question.Visible = false;
            btn_next.Visible = false;
            btn_previous.Visible = false;
            btn_submit.Visible = false;
            pnl_dock.Visible = false;

            SplashForm.ShowSplashScreen("Your answer sheet is being evaluated, please wait...");
            // Result gets the three index-aligned lists and does the grading; isSuccess decides
            // whether its form is shown or the program exits.
            Result result = new Result(application, ref questions, ref marks, ref operation, null);
            bool success = result.isSuccess();
            this.Visible = false;
            this.Hide();
            SplashForm.CloseForm();
            if (success)
            {
                result.Show();
                result.ShowInTaskbar = true;
                result.Activate();
            }
            else
            {
                MessageBox.Show("Error in displaying Results. Closing test in 5 seconds");
                // After 5 seconds the program exits on the UI thread; closing this form cleans up.
                Task.Run(()=> Thread.Sleep(5000)).ContinueWith(task=>Application.Exit(), TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        #endregion

        /// <summary>
        /// Call once: each call subscribes TimerEventProcessor again, and with two subscriptions
        /// every tick would subtract two seconds.
        /// </summary>
        private void startExam(object sender, EventArgs e)
        {
            pnl_questionPaper.Visible = true;
            lbl_timer.Visible = true;
            pnl_questionPaper.BringToFront();
            btn_next.Visible = true;
            btn_previous.Visible = true;
            btn_submit.Visible = true;
            pnl_question.Visible = true;
            pnl_dock.Visible = true;
            pnl_dock.BringToFront();
            pnl_questionPaper.Visible = true;
            if (application == APP_EXCEL)
            {
                dock.makeItVisibleExcel();
            }
            else if (application == APP_WORD)
            {
                dock.makeItVisibleWord();
            }
            myTimer.Tick += new EventHandler(TimerEventProcessor);
            myTimer.Interval = 1000; // in miliseconds
            myTimer.Start();
        }

        private void btn_minimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void btn_maximize_Click(object sender, EventArgs e)
        {
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            using (new CenterWinDialog(this))
            {
                if (MessageBox.Show("Do you really want to cancel the test?", "Cancel Confirmation",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    terminate();
                    // Closing the form from here would ask again, so the program exits.
                    Application.Exit();
                }
            }
        }
        

        /// <summary>
        /// Keeps the read-only question text black when the enabled state changes.
        /// </summary>
        private void lbl_currentQuestion_EnabledChanged(object sender, EventArgs e)
        {
            if (sender is TextBox)
                ((TextBox) sender).ForeColor = Color.Black;
           
        }

        private void lbl_currentQuestion_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Any switch to Minimized or Normal is immediately turned back into Maximized, so the exam
        /// window stays full screen.
        /// </summary>
        private void TakeExam_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized || this.WindowState == FormWindowState.Normal)
                this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Toggles between Consolas and the first family in Global.Pfc; change is false at start,
        /// so the first click moves to the Global.Pfc font. The text is saved and reassigned around
        /// the font swap.
        /// </summary>
        private void Btn_fontChange_Click(object sender, EventArgs e)
        {
            string text = lbl_currentQuestion.Text;
            if (change)
            {
                
                lbl_currentQuestion.Font = new Font("Consolas", 14, FontStyle.Bold);
            }
            else
            {
                lbl_currentQuestion.Font = new Font(Global.Pfc.Families[0], 14, FontStyle.Bold);
            }
            lbl_currentQuestion.ForeColor = Color.DarkSlateBlue;
            lbl_currentQuestion.Text = text;
            change = !change;
        }

        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing at the first question apart from refocusing. The question being left takes
        /// the stored previous colours through OLD rather than being marked DONE.
        /// </summary>
        private void btn_previous_Click(object sender, EventArgs e)
        {
            if (currentRow > 0)
            {
                setButtonColor(currentRow, OLD);
                currentRow -= 1;
                setButtonColor(currentRow, ACTIVE);
                lbl_questionNumber.Text = "Q#" + (currentRow + 1).ToString();
                lbl_currentQuestion.Text = questions[currentRow];
            }
            setFocus();
        }

        /// <summary>
        /// Stops at the last question; the question being left is marked DONE and its colours
        /// become the ones OLD restores later.
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            if (currentRow < questions.Count - 1)
            {
                setButtonColor(currentRow, DONE);
                currentRow += 1;
                setButtonColor(currentRow, ACTIVE);
                lbl_questionNumber.Text = "Q#" + (currentRow + 1).ToString();
                lbl_currentQuestion.Text = questions[currentRow];
            }
            setFocus();
        }

        /// <summary>
        /// Gives keyboard focus back to the docked Excel or Word window after a click on this form;
        /// it needs dock, so it only works before showResults or terminate clear it.
        /// </summary>
        private void setFocus()
        {
            if (application == APP_EXCEL)
            {
                Docker.SetForegroundWindow(dock.getExcelHandle().windowHandle);
                
            }
            else if (application == APP_WORD)
            {
                Docker.SetForegroundWindow(dock.getWordHandle().windowHandle);
                
            }
        }
        /// <summary>
        /// Win32 message identifiers checked in PreFilterMessage; 0x100 is the standard key-down
        /// message.
        /// </summary>
        private enum WindowsMessages
        {
            WM_KEYDOWN = 0x100
        }

        private void lbl_timer_Click(object sender, EventArgs e)
        {

        }
    }
}
