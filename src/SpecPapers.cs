namespace Exam_Center
{
    /// <summary>
    /// Element type of Global.Specials, which nothing here reads.
    /// </summary>
    class SpecPapers
    {
    }
}
