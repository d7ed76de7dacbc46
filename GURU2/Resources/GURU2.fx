// Placeholder for the radar viewer's Direct3D 11 effect (fx_5_0), which Renderer.Initialize compiles at start-up
// and whose techniques and variables it binds by name (DAT_*, PLT_*, SHP_*, TXT_*). The effect's shader
// source is not in the repository.
