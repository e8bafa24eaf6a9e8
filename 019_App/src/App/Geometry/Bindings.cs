namespace Priteza.WP.Shared.DataModel.Bindings
{
    using App.Geometry;

    /// <summary>
    /// Child side of a package binding: the parsed object (Value), its id and its parent's id.
    /// </summary>
    public abstract class BindingChild
    {
        public int DataModelId;
        public int ParentDataModelId;
        public object Value;

        public abstract void Accept(IIndexedHandler handler);
    }

    public class ApertureBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class RoofBevelBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class RoomObjectBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class RoomObjectPinBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class MuralBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class CornerMuralBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }

    public class SanitaryMuralBindingChild : BindingChild
    {
        public override void Accept(IIndexedHandler handler) { handler.Handle(this.DataModelId, this); }
    }
}

namespace App.Geometry
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using Priteza.Datamodel.Architect;
    using Priteza.Framework.Command;
    using Priteza.WP.Shared.DataModel.Bindings;

    /// <summary>
    /// A binding of the package: the parent's id and the bound child.
    /// </summary>
    public class ParentBinding
    {
        public int ParentId;
        public BindingChild Child;
    }

    /// <summary>
    /// Builds bindings from the package's "bindings" array; child and parent are looked up among
    /// the objects parsed so far by their ids.
    /// </summary>
    public class BindingFactory
    {
        private readonly Dictionary<int, object> objects;
        private readonly bool ignoreErrors;

        public BindingFactory(Dictionary<int, object> objects, bool ignoreErrors)
        {
            this.objects = objects;
            this.ignoreErrors = ignoreErrors;
        }

        public ParentBinding CreateChild(JObject json)
        {
            JToken jChild = json["child"];
            // The type is stored with the full name of the child class; the last part picks it.
            string typeName = jChild["type"].ToObject<string>();
            typeName = typeName.Substring(typeName.LastIndexOf('.') + 1);

            BindingChild child;
            switch (typeName)
            {
                case "ApertureBindingChild": child = new ApertureBindingChild(); break;
                case "RoofBevelBindingChild": child = new RoofBevelBindingChild(); break;
                case "RoomObjectBindingChild": child = new RoomObjectBindingChild(); break;
                case "RoomObjectPinBindingChild": child = new RoomObjectPinBindingChild(); break;
                case "MuralBindingChild": child = new MuralBindingChild(); break;
                case "CornerMuralBindingChild": child = new CornerMuralBindingChild(); break;
                case "SanitaryMuralBindingChild": child = new SanitaryMuralBindingChild(); break;
                default: throw new NotSupportedException("Binding type is not implemented: " + typeName);
            }

            var binding = new ParentBinding { ParentId = json["parent"]["dataModelId"].ToObject<int>(), Child = child };
            child.DataModelId = jChild["dataModelId"].ToObject<int>();
            child.ParentDataModelId = binding.ParentId;

            // In lenient mode a child whose object was not parsed stays without a value.
            object value;
            if (this.objects.TryGetValue(child.DataModelId, out value))
                child.Value = value;
            else if (!this.ignoreErrors)
                throw new KeyNotFoundException("Bound object not found: " + child.DataModelId);

            return binding;
        }
    }

    /// <summary>
    /// Resolves a roof bevel binding to the created wall: Result enables the wall's roof bevel,
    /// PritezaBindingParentBindingChild holds the wall and its roof bevel. Other bindings give
    /// no command.
    /// </summary>
    public class WallResultVisitor : IIndexedHandler
    {
        private readonly Dictionary<object, object> walls;
        private readonly Dictionary<int, object> importedObjects;

        public Command Result;
        public Tuple<object, object> PritezaBindingParentBindingChild;

        public WallResultVisitor(Dictionary<object, object> walls, Dictionary<int, object> importedObjects)
        {
            this.walls = walls;
            this.importedObjects = importedObjects;
        }

        public void Handle(int index, RoofBevelBindingChild tuningType)
        {
            var wall = (Wall)this.walls[this.importedObjects[tuningType.ParentDataModelId]];
            this.Result = ApertureCommands.ImportCommands.CreateRoofBevelCommand(wall);
            this.PritezaBindingParentBindingChild = new Tuple<object, object>(wall, wall.RoofBevel);
        }

        public void Handle(int index, ApertureBindingChild tuningType) { this.Clear(); }
        public void Handle(int index, RoomObjectBindingChild tuningType) { this.Clear(); }
        public void Handle(int index, RoomObjectPinBindingChild tuningType) { this.Clear(); }
        public void Handle(int index, MuralBindingChild tuningType) { this.Clear(); }
        public void Handle(int index, CornerMuralBindingChild tuningType) { this.Clear(); }
        public void Handle(int index, SanitaryMuralBindingChild tuningType) { this.Clear(); }

        private void Clear()
        {
            this.Result = null;
            this.PritezaBindingParentBindingChild = null;
        }
    }
}
