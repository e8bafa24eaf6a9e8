/*
 * Places a soap holder or, when requested, a soap dispenser beside a washbasin. DoCommand picks
 * the accessory and sends standing holders and items with no default wall height to PlaceOnMural.
 * For wall-mounted types it computes a height relative to the basin and passes it, with fixed
 * offsets, to ComputeCommand from the WashbasinAccessory base. Types outside the handled list
 * produce no command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ApertureCommands
{
    class SoapDishCommand : WashbasinAccessory
    {
        readonly double SPONGEOFFSET = 50.0;
        readonly double SPONGEFROMTOP = 400.0;
        readonly double SPONGEFROMTOPCORNER = 200.0;

        public SoapDishCommand(AccessorySet accessorySet, RoomObject washbasin, ConstructionFace wallFace, bool placeSoapDispenser = false)
            : base(accessorySet, washbasin, wallFace, "Place soap dish")
        {
            this.PlaceSoapDispenser = placeSoapDispenser;
        }
        bool PlaceSoapDispenser { get; }
        /// <summary>
        /// The bounds from 950 to 1050 feed the base class; their midpoint, 1000, is also the
        /// fallback height below.
        /// </summary>
        protected override double LowerBoundHeight
        {
            get
            {
                return 950.0;
            }
        }
        protected override double UpperBoundHeight
        {
            get
            {
                return 1050.0;
            }
        }
        protected override Command DoCommand()
        {
            if (WashbasinFace == null)
            {
                return Command.DoNothing;
            }

            ISanitary soap = this.PlaceSoapDispenser ? this.FindSoapDispenser() : this.FindSoapHolder();

            if (soap == null)
            {
                return Command.DoNothing;
            }


            string typ = soap.GetObjectType().Description;

            double h = soap.GetDefaultMountingHeight(soap.Height);

            // A default mounting height within 1 of zero is handled like a standing holder and set
            // on a surface.
            if (typ == FrameworkStrings.SOAP_HOLDER_STANDING || Math.Abs(h) < 1.0)
            {
                return this.PlaceOnMural(soap);
            }

            if (typ == FrameworkStrings.SOAP_HOLDER || this.PlaceSoapDispenser ||
                typ == FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP)
            {
                double height = soap.GetDefaultMountingHeight(soap.Height);
                // A default height below the basin's top edge is replaced by the base class's
                // computed height; otherwise the base's extra height is added to it.
                if (height < this.Washbasin.GlobalMountingHeight + this.Washbasin.Height)
                {
                    height = this.GetPlacementHeight(soap);
                }
                else
                {
                    height += this.ExtraHeight();
                }

                
                // Heights above ReferenceHeight2 fall back to 1000, the middle of 950 and 1050.
                if (height > this.ReferenceHeight2)
                {
                    height = (this.LowerBoundHeight + this.UpperBoundHeight) / 2;
                }

                return this.ComputeCommand(soap, true, this.SPONGEOFFSET, this.SPONGEFROMTOP, height, 0.0, this.SPONGEFROMTOPCORNER);
            }

            return Command.DoNothing;
        }
        /// <summary>
        /// Returns the first standing holder, wall holder or soft-soap dish in set order;
        /// shower-bath and corner dishes are passed over, and null means none fits.
        /// </summary>
        private ISanitary FindSoapHolder()
        {
            foreach (ISanitary sanitary in AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.SOAP_HOLDER_INEXACT))
            {
                string name = sanitary.GetObjectType().Description;
                if (name == FrameworkStrings.SOAP_HOLDER_STANDING)
                {
                    return sanitary;
                }

                if (name == FrameworkStrings.SOAP_HOLDER)
                {
                    return sanitary;
                }

                if (name == FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP)
                {
                    return sanitary;
                }

                if (name == FrameworkStrings.SOAP_DISH_SHOWER_BATH)
                {
                    continue;
                }

                if (name == FrameworkStrings.SOAP_DISH_CORNER_MOUNTED)
                {
                    continue;
                }
            }

            return null;
        }
        /// <summary>
        /// First soap dispenser in the set, or null when there is none.
        /// </summary>
        private ISanitary FindSoapDispenser()
        {
            return AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.SOAP_DISPENSER).FirstOrDefault();
        }
    }
}
