/*
 * Ball kinds for saved data; PYRO, the first, is the default.
 */
namespace SerializableData
{
    public enum Balls
    {
        PYRO,
        ATEK,
    }
}
