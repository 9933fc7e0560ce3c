// Stand-in for Mono.Android's Java.Util: UUID as the string it was made from.
namespace Java.Util
{
    public class UUID : Java.Lang.Object
    {
        readonly string value;

        UUID(string value) { this.value = value; }

        public static UUID FromString(string name) => new UUID(name);

        public override string ToString() => value;
    }
}
