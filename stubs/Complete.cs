// Stand-in for the outside namespace Complete, which home_GUI.cs imports and never uses.
namespace Complete { }
