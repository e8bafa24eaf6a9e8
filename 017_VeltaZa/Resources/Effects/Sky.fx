// Sky.fx in its plainest working form (the engine's own source is not in the tree): the sky
// process (ScreenSpace.Sky) runs its technique "Main", a post-process of one pass that draws the
// scene's buffer as it is; the sky's parameters are left out.

technique Main < string Script = "Pass=p0;"; >
{
    pass p0 < string Script = "Draw=Buffer;"; > { }
}
