using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Exam_Center
{
    /// <summary>
    /// Grades the working copy with the evaluator of its application and shows each question's
    /// marks and the total. Closing it ends the program.
    /// </summary>
    public partial class Result : Form
    {
        private readonly bool success;

        /// <summary>
        /// x is not read.
        /// </summary>
        public Result(int application, ref List<string> questions, ref List<string> marks, ref List<string> operations, object x)
        {
            InitializeComponent();
            Evaluate evaluate = application == Global.EXCEL ? (Evaluate)new EvaluateExcel() : new EvaluateWord();
            try
            {
                success = evaluate.initialize(ref questions, ref marks, ref operations) && evaluate.evaluateAnswer();
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
            }

            if (success)
            {
                dgv_result.DataSource = evaluate.ResultTable;
                lbl_marks.Text = "Marks : " + evaluate.ObtainedMarks + " / " + evaluate.MaximumMarks;
                lbl_date.Text = "Date : " + evaluate.TakenDate;
            }
        }

        public bool isSuccess()
        {
            return success;
        }

        private void Result_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The exam window is still the hidden main form; Exit closes it too, and its
            // FormClosing cleans up.
            Application.Exit();
        }
    }
}
