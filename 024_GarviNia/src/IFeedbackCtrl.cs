using GarviNia.ModelTree.ItemManipulation.Panels;

namespace GarviNia
{
    /// <summary>
    /// Interface to allow an update of the feedback ctrl popup
    /// </summary>
    public interface IFeedbackCtrl
    {
        // <Summary>
        // Adds the passed request to a queue. Queued requests are displayed in order of the occurenc
        // when the first one is finished according to <see cref="Feedback.Request.IsFinished"/>, 
        // aka <see cref="Feedback.Request.IsFinished"/> is true
        // </Summary>
        void AddRequest(Feedback.Request iRequest);
    }
}
