// Stand-in for Mono.Android's Java.Net: src only imports the namespace, so it holds just URI.
namespace Java.Net
{
    public class URI : Java.Lang.Object { }
}
