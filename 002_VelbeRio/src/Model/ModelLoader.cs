/*
 * Exposes LoadModel, which returns null on every call, giving callers no model.
 */
namespace VelbeRio.Model
{
    public class ModelLoader
    {
        public ServerUrlModel LoadModel()
        {
            return null;
        }
    }
}
