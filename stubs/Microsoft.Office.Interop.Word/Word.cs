// STAND-IN: Microsoft Word (a host program) and its interop assembly are not on this machine,
// and no package serves them. This assembly only declares the Word types and members that
// PPProLibrary02 calls (NameWorkClass, ExternalFileListControl), so the library builds here.
// Nothing implements them: Word itself is created through COM from its CLSID, which fails
// outside Windows, and the callers catch that. These are plain interfaces, not COM ones: on
// Windows too the cast of Word's object fails and is caught, so no Word file is read. A build that
// reads them references Office's own Microsoft.Office.Interop.Word in place of this project.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2
    }

    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Application : _Application
    {
    }

    public interface Documents
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface _Document
    {
        Paragraphs Paragraphs { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Document : _Document
    {
    }

    public interface Paragraphs
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
    }

    public interface Paragraph
    {
        Range Range { get; }
    }

    public interface Range
    {
        string Text { get; set; }
    }
}
