/*
 * Base for answer graders: a subclass loads question, mark and operation lists in initialize,
 * grades in evaluateAnswer, and reports through the result properties. The lists are passed by
 * ref, so initialize may replace the caller's list objects, and the protected fields let
 * subclasses keep them.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;



namespace Exam_Center
{
    abstract class Evaluate
    {
       // Every class Definition should provide these Function

       public abstract bool initialize(ref List<string> _questions, ref List<string> _marks, ref List<string> _operations);
       public abstract bool evaluateAnswer();

       /// <summary>
       /// Backing fields for the public properties below; the base class never assigns them itself.
       /// </summary>
       DataTable resultTable;
       int maximumMarks;
       int obtainedMarks;
       string evaluationResult;
       string takenDate;

       public string EvaluationResult
        {
            get { return (evaluationResult); }
            set { evaluationResult = value; }
        }

        public DataTable ResultTable
        {
            get { return (resultTable); }
            set { resultTable = value; }
        }

        public int MaximumMarks
        {
            get { return (maximumMarks); }
            set { maximumMarks = value; }
        }

        public int ObtainedMarks
        {
            get { return (obtainedMarks); }
            set { obtainedMarks = value; }
        }

        public string TakenDate
        {
            get { return (takenDate); }
            set { takenDate = value; }
        }

        //List of protected Variable
        protected List<string> questions;
        protected List<string> marks;
        protected List<string> operations;
    }
}
