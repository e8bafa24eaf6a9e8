using System;

namespace VeltaZa.Scene.UpdateManagment
{
    /// <summary>
    /// The upper bits give the group: 0x10000 scene settings, 0x20000 light, 0x40000 drawing
    /// object, 0x80000 collection. The lower 16 bits number the change within its group.
    /// </summary>
    [Flags]
    public enum ChangeKind
    {
        /// <summary>
        /// Group values are single bits, so masking with 0xF0000 yields the group. For example,
        /// 0x20005 &amp; 0xF0000 = 0x20000, which is Light.
        /// </summary>
        SceneGraph = 0x10000, 
        
        /// <summary>
        /// ShadowsDensity 0x1000F holds the bits of ImageQuality, GlobalAmbient, ClearColor and
        /// Reflection together, so only == tells these settings apart.
        /// </summary>
        SceneGraph_Settings_ImageQuality = 0x10001, 
        
        SceneGraph_Settings_GlobalAmbient = 0x10002, 
        
        // Summary:
        //     Background color
        SceneGraph_Settings_ClearColor = 0x10004,
        
        // Summary:
        //     Reflection mode
        SceneGraph_Settings_Reflection = 0x10008,
        
        // Summary:
        //     Density of shadows
        SceneGraph_Settings_ShadowsDensity = 0x1000F, 
        
        // Summary:
        //     Shadows mode
        SceneGraph_Settings_Shadows = 0x10010, 
        
        /// <summary>
        /// Low parts are counters, not separate bits. Light_Type 0x20003 carries the bits of
        /// Light_Color and Light_Enabled, so HasFlag(Light_Color) is true for it. Compare whole
        /// values with ==.
        /// </summary>
        Light = 0x20000, 
        
        /// <summary>
        /// The light kinds match LightData fields only by name; their values differ, since
        /// LightData.Color is 0x8 while this is 0x20001.
        /// </summary>
        Light_Color = 0x20001, 
        
        Light_Enabled = 0x20002, 
        
        // Summary:
        //     Type of light
        Light_Type = 0x20003, 
        
        // Summary:
        //     Is allowed to use as shadows source
        Light_ShadowSource = 0x20004, 
        
        // Summary:
        //     Light position
        Light_Position = 0x20005,
        
        // Summary:
        //     Light direction vector
        Light_Direction = 0x20006, 
        
        // Summary:
        //     Constant factor of light attenuation
        Light_ConstAttenuation = 0x20007,

        // Summary:
        //     Linear factor of light attenuation
        Light_LinearAttenuation = 0x20008,
        
        // Summary:
        //     Quadratic factor of light attenuation
        Light_QuadraticAttenuation = 0x20009, 
        
        // Summary:
        //     Inner cone size
        Light_InnerConeAngle = 0x2000A, 
        
        // Summary:
        //     Outer cone size
        Light_OuterConeAngle = 0x2000B, 

        /// <summary>
        /// HasFlag(DrawingObject) is true for every drawing object kind, because each one keeps the
        /// 0x40000 bit.
        /// </summary>
        DrawingObject = 0x40000, 

        // Summary:
        //     Is enabled
        DrawingObject_Enabled = 0x40001, 
        
        // Summary:
        //     Is visible
        DrawingObject_Visible = 0x40002, 
        
        // Summary:
        //     Indices array
        DrawingObject_Indices = 0x40003, 
        
        // Summary:
        //     Points array
        DrawingObject_Points = 0x40004, 
        
        // Summary:
        //     Normals array
        DrawingObject_Normals = 0x40005,
        
        // Summary:
        //     Texture coordinates array
        DrawingObject_TexCoords = 0x40006, 
        
        // Summary:
        //     Mesh geometry
        DrawingObject_Mesh = 0x40007,
        
        // Summary:
        //     Bounding box in local space
        DrawingObject_AABB = 0x40008, 
        
        // Summary:
        //     Transform matrix of geometry
        DrawingObject_TransformMatrix = 0x40009, 
        
        // Summary:
        //     Texture holder
        DrawingObject_TextureHolder = 0x4000A,

        // Summary:
        //     Type of surface
        DrawingObject_Material_Type = 0x4000B,
        
        // Summary:
        //     Ambient reflection
        DrawingObject_Material_Ambient = 0x4000C,
        
        // Summary:
        //     Diffuse color
        DrawingObject_Material_Diffuse = 0x4000D,
        
        // Summary:
        //     Emisive color
        DrawingObject_Material_Emisive = 0x4000E,
        
        // Summary:
        //     Reflection color
        DrawingObject_Material_Reflection = 0x4000F, 
        
        // Summary:
        //     Normal of mirror plane
        DrawingObject_Material_MirrorPlaneNormal = 0x40010, 
        
        // Summary:
        //     Factor of specular bright
        DrawingObject_Material_Glossiness = 0x40011, 
        
        // Summary:
        //     Render material as doublesided
        DrawingObject_Material_Doublesided = 0x40012, 
        
        // Summary:
        //     Factor of Oren-Navar Brdf function for 0 degree
        DrawingObject_Material_Brdf0Degree = 0x40013, 
        
        // Summary:
        //     Factor of Oren-Navar Brdf function for 90 degree
        DrawingObject_Material_Brdf90Degree = 0x40014, 
        
        // Summary:
        //     Factor of Oren-Navar Brdf function curve interpolation
        DrawingObject_Material_BrdfCurve = 0x40015, 
        
        // Summary:
        //     Factor of parallax effect
        DrawingObject_Material_ParallaxFactor = 0x40016, 
        
        // Summary:
        //     Factor of phantom effect
        DrawingObject_Material_Phantom = 0x40017,
        
        // Summary:
        //     Synonim to phantom
        DrawingObject_Material_AllwaysOnTop = 0x40017,
        
        // Summary:
        //     Specular color
        DrawingObject_Material_Specular = 0x40018,
        
        // Summary:
        //     Translucency color
        DrawingObject_Material_Translucency = 0x40019,
        
        /// <summary>
        /// Follows Translucency 0x40019 with a jump to 0x40020; the values 0x4001A to 0x4001F are
        /// not used by any member.
        /// </summary>
        DrawingObject_Material_ClampColorKoef = 0x40020,

        /// <summary>
        /// 0x80000 is the highest group bit in use, so a new group would take 0x100000.
        /// </summary>
        ChangeObservableCollection = 0x80000, 

        ChangeObservableCollection_ItemManipulation = 0x80001
    }
}
