/*
 * Generic read-only holder for an ability value, set once in the constructor.
 */
namespace ZennoNix.Catalog
{
    public class NativeAbility<T>
    {
        public NativeAbility(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
