// Stand-ins for two namespaces of outside libraries that Tutorial.cs and NPCControl.cs name in a
// using directive; nothing in them is used, so they are declared empty. This file is compiled
// into Game.csproj, since an empty namespace is only visible inside its own assembly.
namespace Battlehub.Utils { }
namespace Rei { }
