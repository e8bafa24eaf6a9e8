/*
 * Rewrites the basic profile of certain base cabinets in place. This happens only when the carcase
 * shape number is the string "996" or "0". The order number then picks a replacement
 * IDMBasicProfile, built with 20u or 1u, and every shape parameter of the old profile is copied
 * into it. Two of the order-number groups then add default parameters through
 * AddShapeParameterIfMissing, which never overwrites a copied value. Objects that match no group
 * are left unchanged.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    class IdmProfileFixer
    {
        public static void FixObject(IDMObject idmObject)
        {
            // Every branch below reads the old profile's shape parameters, so an object without
            // one is returned untouched.
            if (idmObject == null || idmObject.BasicProfile == null)
            {
                return;
            }

            if (idmObject.BaseType == IDMTypeKeys.BaseCabinet)
            {
                // The shape number is compared as text, so "0996" or " 0" do not qualify.
                if (idmObject.CarcaseShapeNumber == "996" || idmObject.CarcaseShapeNumber == "0")
                {
                    string orderNumber = idmObject.OrderNumber;

                    // This first group matches by prefix, so "PUE2A60" qualifies; the later groups
                    // need exact equality.
                    if (orderNumber.StartsWith("LUE2A") || orderNumber.StartsWith("LUE2SA")|| orderNumber.StartsWith("PMUE2A") || orderNumber.StartsWith("PMUE2SA") || orderNumber.StartsWith("PUE2A") || orderNumber.StartsWith("PUE2SA"))
                    {
                        IDMBasicProfile oldProfile = idmObject.BasicProfile;

                        idmObject.BasicProfile = new IDMBasicProfile(20u);

                        foreach (KeyValuePair<string, IDMProfileShapeParameter> parameter in oldProfile.ShapeParameters)
                        {
                            idmObject.BasicProfile.ShapeParameters.Add(parameter.Key, parameter.Value);
                        }

                        // Defaults only fill gaps. If the old profile already had b1 = 600, it
                        // stays 600, and only a missing t1, be or te gets 555, 0 or 0.
                        AddShapeParameterIfMissing(idmObject, "b1", 555);
                        AddShapeParameterIfMissing(idmObject, "t1", 555);
                        AddShapeParameterIfMissing(idmObject, "be", 0);
                        AddShapeParameterIfMissing(idmObject, "te", 0);
                    }
                    else if (orderNumber == "UP10K" || orderNumber == "UP20K" || orderNumber == "MUP10K" || orderNumber == "MUP20K")
                    {
                        IDMBasicProfile oldProfile = idmObject.BasicProfile;

                        idmObject.BasicProfile = new IDMBasicProfile(1u);

                        foreach (KeyValuePair<string, IDMProfileShapeParameter> parameter in oldProfile.ShapeParameters)
                        {
                            idmObject.BasicProfile.ShapeParameters.Add(parameter.Key, parameter.Value);
                        }
                    }
                    else if (orderNumber == "MURV20HT" || orderNumber == "URV20HT" ||
                        orderNumber == "PF72" || orderNumber == "PF80"
                        )
                    {
                        IDMBasicProfile oldProfile = idmObject.BasicProfile;

                        idmObject.BasicProfile = new IDMBasicProfile(1u);

                        foreach (KeyValuePair<string, IDMProfileShapeParameter> parameter in oldProfile.ShapeParameters)
                        {
                            idmObject.BasicProfile.ShapeParameters.Add(parameter.Key, parameter.Value);
                        }
                    }
                    else if (orderNumber == "URV30" || orderNumber == "URV60" || orderNumber == "MURV30" || orderNumber == "MURV60")
                    {
                        IDMBasicProfile oldProfile = idmObject.BasicProfile;

                        idmObject.BasicProfile = new IDMBasicProfile(1u);

                        // A leading "M" selects the height default: MURV30 gets 796 and URV60 gets
                        // 724. The value is used only if the copied parameters lack "h".
                        double height = (orderNumber.StartsWith("M")) ? 796 : 724;

                        foreach (KeyValuePair<string, IDMProfileShapeParameter> parameter in oldProfile.ShapeParameters)
                        {
                            idmObject.BasicProfile.ShapeParameters.Add(parameter.Key, parameter.Value);
                        }

                        AddShapeParameterIfMissing(idmObject, "h", height);
                    }
                }
            }


        }

        /// <summary>
        /// The caller must already have set BasicProfile, since it is dereferenced without a check.
        /// </summary>
        private static void AddShapeParameterIfMissing(IDMObject idmObject, string parameterName, double value)
        {
            if (idmObject.BasicProfile.ShapeParameters.ContainsKey(parameterName))
            {
                return;
            }

            idmObject.BasicProfile.ShapeParameters.Add(parameterName, new IDMProfileShapeParameter(parameterName, value));
        }
    }
}
