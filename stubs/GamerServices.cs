// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have.
// The game names the namespace in its using lines and uses nothing from it, so it stays empty.
namespace Microsoft.Xna.Framework.GamerServices
{
}
