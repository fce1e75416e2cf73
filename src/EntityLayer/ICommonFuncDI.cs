namespace EntityLayer
{
    public interface ICommonFuncDI
    {
        /// <summary>
        /// A new T with the values of the source's properties of the same name.
        /// </summary>
        T Map<T>(object source) where T : new();
    }
}
