// PostProcess.fx in its plainest working form (the engine's own source is not in the tree): the
// Gaussian blur of the stencil mirrors (GaussianBlur) chooses its technique by position, in the
// order of GaussianBlurMode; the selection outline (SilhouetteEffect) runs "Silhouette2". Each is a
// post-process of one pass that draws the scene's buffer as it is; the parameters are left out.

technique GaussianBlur < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique GaussianBlur1XStencilMirror < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique GaussianBlur2XStencilMirror < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique GaussianBlur8XStencilMirror < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}

technique Silhouette2 < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}
