/*
 * Lists four form operations, insert, update, delete and select, as plain sequential values.
 */
namespace Vallevan.Practices.CompositeUI
{
    public enum FormOperation
	{
		Insert,
		Update,
		Delete,
		Select
	}

}
