/*
 * Declares the event delegates a file scan raises for each file, directory, failure and progress
 * step, and the two contracts a scan uses: renaming entries and deciding whether a name matches a
 * filter.
 */
namespace ICSharpCode.SharpZipLib.Core
{
    public delegate void CompletedFileHandler(object sender, ScanEventArgs e);

    public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);

    public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);

    public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);

    public delegate void ProcessFileHandler(object sender, ScanEventArgs e);

    public delegate void ProgressHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// Files and directories are transformed through separate methods, so an implementation can
    /// treat the two differently.
    /// </summary>
    public interface INameTransform
    {
        string TransformFile(string name);

        string TransformDirectory(string name);
    }

    public interface IScanFilter
    {
        bool IsMatch(string name);
    }
}
