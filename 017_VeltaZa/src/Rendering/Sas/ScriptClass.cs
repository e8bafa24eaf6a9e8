/*
 * Declares three script classes, Object, Scene and SceneOrObject, with values 0 to 2.
 */
namespace VeltaZa.Rendering.Sas
{
    public enum ScriptClass
    {
        Object, Scene, SceneOrObject
    }
}
