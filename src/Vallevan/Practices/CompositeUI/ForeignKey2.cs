/*
 * Holds a name and value pair that can be changed. The constructor sets both, and the properties
 * read or replace them without checks.
 */
namespace Vallevan.Practices.CompositeUI
{
    public class ForeignKey2
    {
        private string _name;
        private object _value;
        public ForeignKey2(string name, object valueO)
        {
            _name = name;
            _value = valueO;
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }	
}
