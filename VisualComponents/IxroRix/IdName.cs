namespace IxroRix
{
    /// <summary>
    /// Элемент списка: значение и его название, которое показывает ComboBox.
    /// </summary>
    public class IdName<T>
    {
        public T id;
        public string name;

        public IdName(T _id, string _name)
        {
            id = _id;
            name = _name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
