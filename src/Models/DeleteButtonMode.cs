/*
 * Enum for whether a delete button is active.
 */
namespace Models
{
	public enum DeleteButtonMode { Active, Inactive };
}
