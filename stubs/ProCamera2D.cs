// Stand-in for the ProCamera2D camera plug-in: the scripts here only name its namespace.
namespace Com.LuisPedroFonseca.ProCamera2D { }
