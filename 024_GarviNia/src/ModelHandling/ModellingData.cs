using GLVisualizerNET;
using PelnoZo;
using TelmeDor;

namespace GarviNia.ModelHandling
{
  


  /// <summary>
  /// Holds the scene handler, loader, temporary node handler and logger shared by the model
  /// handling classes.
  /// </summary>
  public class ModellingData
  {

    /// <summary>
    /// The Handler for the 3D Scene
    /// </summary>
    public SceneHandler ScHandler { get; private set; }

    /// <summary>
    /// The Loader for the 3d Objects
    /// </summary>
    public SceneLoaderNET ScLoader { get; private set; }

    /// <summary>
    /// The Handler for temporary Nodes
    /// </summary>
    public TempNodeHandler ScNode { get; private set; }

    /// <summary>
    /// The Logger for this View
    /// </summary>
    public Feedback ModelFeedback { get; private set; }


    public ModellingData(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, Feedback iFeedback)
    {
      ScHandler = iHandler;
      ScLoader = iLoader;
      ScNode = iNode;
      ModelFeedback = iFeedback;
    }

  }
}
