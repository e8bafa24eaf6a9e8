// SSSS.fx in its plainest working form (the engine's own source is not in the tree): the screen-space
// soft shadows (ScreenSpaceSoftShadows) choose their technique by position, in this order. Each is a
// post-process of one pass that draws the scene's buffer as it is; the G-buffer maps, shadow maps
// and their light loops are left out.

technique AmbientOcclusion < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique SoftShadows < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique AmbientOcclusionSoftShadows < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}
