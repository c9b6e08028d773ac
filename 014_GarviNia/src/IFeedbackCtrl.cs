/*
 * Defines a contract exposing one read-only InvokeRequired flag to implementers.
 */
namespace GarviNia
{
	public interface IFeedbackCtrl
	{
		bool InvokeRequired { get; }
	}
}
