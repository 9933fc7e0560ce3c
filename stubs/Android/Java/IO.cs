// Stand-in for Mono.Android's Java.IO: File as a path on the phone's storage.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public static string Separator => "/";

        readonly string path;

        public File(string pathname) { path = pathname; }

        /// <summary>
        /// GetFullPath also folds "." and ".." segments away, which Java's getAbsolutePath leaves
        /// in.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
    }
}
