// Stand-in for the VSTO runtime, which comes only with Office: what the add-in and stubs/Word use.

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
    }
}
