/*
 * Declares a form base derived from VELRETORFormPanelBase with no added members.
 */
namespace TelmeDor
{
    #pragma warning disable 108, 114
    public class VELRETORFormBasePortable : VELRETORFormPanelBase
    {
        public VELRETORFormBasePortable()
        {
        }
    }
}
