// Advanced.fx in its plainest working form (the engine's own source is not in the tree), compiled
// by AdvancedWrapper for the Position variant (macro EFFECT_ATTRIBUTE_POSITION), which every other
// variant falls back to. Its one technique "Main" draws each object in one pass named "Color"
// (AdvancedEffect sets the pass's states by its name); the shader's parameters are left out.

technique Main
{
    pass Color { }
}
