// RenderingStyles.fx in its plainest working form (the engine's own source is not in the tree).
// JalreVio's SasRenderingStyle makes one mode per technique, the first being the default; a mode's
// name is looked up in FrameworkStrings as RENDERING_STYLE_<style>_MODE_<technique>, for this legacy
// effect under the old style names HANDDRAWING and IMAGEFILTERS: Drawing, Sketch, Grayscale, Sepia.
// Each technique is a post-process of one pass that draws the scene's buffer as it is; the style's
// parameters, which the code does not name, are left out.

technique Drawing < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique Sketch < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique Grayscale < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique Sepia < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}
