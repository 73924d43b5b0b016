namespace DirectoryAnalyzer
{
    /// <summary>
    /// One listed entry: a file with its length, or a subfolder with its recursive total.
    /// </summary>
    internal sealed class SizeAndPath
    {
        public SizeAndPath(long size, string path, bool isFolder)
        {
            Size = size;
            Path = path;
            IsFolder = isFolder;
        }

        public long Size { get; private set; }
        public string Path { get; private set; }
        public bool IsFolder { get; private set; }
    }
}
