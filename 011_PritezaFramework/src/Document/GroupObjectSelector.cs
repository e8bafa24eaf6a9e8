/*
 * Supplies the group object to place, chosen by a CreateGroupObjectType: the selector's Current
 * object, the ShowerGroup, or the object held on the clipboard. GetNewGroupObject returns
 * DeepClone results of the stored objects. For the clipboard it uses Clipboard.GetData and resets
 * the object's custom default mounting height. GetNewGroupObjectReference returns the stored
 * instances and the object from Clipboard.GetDataReference unchanged. Any other type value yields
 * null.
 */
using System;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Clipboard;

namespace Priteza.Framework.Document
{
    public class GroupObjectSelector 
    {
        #region Constructors

        internal GroupObjectSelector() : base()
        {
            // There is no selection at start. GetNewGroupObject with FromSelector dereferences
            // Current, so it must be assigned first; the reference variant just returns null.
            this.Current = null;
        }

        #endregion

        #region Properties

        public GroupObject Current { get; set; }
        public ShowerDrainGroup ShowerGroup { get; set; }

        #endregion

        #region Public Methods

        public GroupObject GetNewGroupObject(CreateGroupObjectType type)
        {
            if (type == CreateGroupObjectType.FromSelector)
            {
                return (GroupObject)this.Current.DeepClone();
            }
            else if (type == CreateGroupObjectType.FromClipboard)
            {
                GroupObject clipboardGroupObject = GetGroupObjectFromClipboard();
                return clipboardGroupObject;
            }
            else if (type == CreateGroupObjectType.ShowerGroup)
            {
                // ShowerGroup must be set before this branch runs. The cast shows the clone is a
                // ShowerDrainGroup, which is returned as its GroupObject base.
                return (ShowerDrainGroup)this.ShowerGroup.DeepClone();
            }
            else
            {
                return null;
            }
        }

        private GroupObject GetGroupObjectFromClipboard()
        {
            Priteza.Framework.Clipboard.IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetData();
            // No clipboard data gives null. Data whose Object is not a GroupObject also ends as
            // null through the as cast below.
            if (data == null)
            {
                return null;
            }

            GroupObject groupObject = data.Object as GroupObject;
            if (groupObject != null)
            {
                // A connected object keeps its current MountingHeight as its custom default; an
                // object without a Connector falls back to GetDefaultMountingHeight().
                groupObject.SetCustomDefaultMountingHeight(groupObject.Connector != null ? groupObject.MountingHeight : groupObject.GetDefaultMountingHeight());
            }
            return groupObject;
          }

        public GroupObject GetNewGroupObjectReference(CreateGroupObjectType type)
        {
            if (type == CreateGroupObjectType.FromSelector)
            {
                return this.Current;
            }
            else if (type == CreateGroupObjectType.ShowerGroup)
            {
                return ShowerGroup;
            }
            else if (type == CreateGroupObjectType.FromClipboard)
            {
                return GetGroupObjectFromClipboardReference();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same null handling as GetGroupObjectFromClipboard, but leaves the mounting
        /// height unchanged.
        /// </summary>
        private GroupObject GetGroupObjectFromClipboardReference()
        {
            Priteza.Framework.Clipboard.IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
            if (data == null)
            {
                return null;
            }

            GroupObject groupObject = data.Object as GroupObject;

            return groupObject;
        }

        #endregion
    }
}
