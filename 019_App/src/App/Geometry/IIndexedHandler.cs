/*
 * Declares a handler with one Handle overload for each of seven binding child types, each also
 * taking an index. The compiler picks the overload from the argument's static type, so a caller
 * holding a base-typed child cannot reach these overloads directly.
 */
namespace App.Geometry
{
  using Priteza.Datamodel.Architect.Lights;
  using Priteza.WP.Shared.DataModel.Bindings;

  using Toolbars;
  using Priteza.Framework.Rendering;

  public interface IIndexedHandler
  {
    void Handle(int index, ApertureBindingChild tuningType);
    void Handle(int index, RoofBevelBindingChild tuningType);
    void Handle(int index, RoomObjectBindingChild tuningType);
    void Handle(int index, RoomObjectPinBindingChild tuningType);
    void Handle(int index, MuralBindingChild tuningType);
    void Handle(int index, CornerMuralBindingChild tuningType);
    void Handle(int index, SanitaryMuralBindingChild tuningType);
  }
}
