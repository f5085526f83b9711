/*
 * Declares a preparation step, plus calls that start and stop watching.
 */
namespace PDFTOCCore.Watcher
{
    public interface IWatcher
    {
         void PreCreateToc();
         void StartWatch();
         void StopWatch();
     }
}
