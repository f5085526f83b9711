/*
 * Runs commands against one shared view and model. The controller sets the model's server settings
 * once, then gives each command the view and its model just before running it, so state written by
 * one command is seen by the next.
 */
using System.Collections.Specialized;

using VelbeRio.Core;
using VelbeRio.Model;

namespace VelbeRio
{
  /// <summary>
  /// Model and view are assigned by VelbeRioController.Execute before Execute runs; GetPageContent
  /// needs model.ServerModel, so a command run any other way has a null model.
  /// </summary>
  public abstract class VelbeRioCommand
  {
    public VelbeRioModel model;
    public RenneVikGroundView view;

    public abstract void Execute();

    protected string GetPageContent(string url)
    {
      AppLogger.Debug("Calling url: " + url);
      return UrlContentHelper.GetUrlContent(url, ProxyHelper.BuildIProxy(model.ServerModel.CurrentProxy));
    }

    protected string GetPageContent(string url, NameValueCollection formValues)
    {
      AppLogger.Debug("Calling url: " + url);
      return UrlContentHelper.GetUrlContent(url, formValues, ProxyHelper.BuildIProxy(model.ServerModel.CurrentProxy));
    }
  }




  public class VelbeRioController
  {

    public RenneVikGroundView View;

    
    /// <summary>
    /// view.Model must already exist, since only its ServerModel is replaced. When ModelLoader
    /// returns null a default ServerUrlModel is wrapped instead, so ServerModel is set either way.
    /// </summary>
    public VelbeRioController(RenneVikGroundView view)
    {

      View = view;
      var model = new ModelLoader().LoadModel();
      if (model == null)

      {
        view.Model.ServerModel = new ServerModelWrapper(new ServerUrlModel());
      }
      else
      {
        view.Model.ServerModel = new ServerModelWrapper(model);
      }
    }

    public void Execute(VelbeRioCommand command)
    {
      // Assigned on every call, so a reused command instance always sees the controller's current
      // model.
      command.model = View.Model;
      command.view = View;
      command.Execute();
    }
  }

}
