// Namespaces that files import (Display.cs, DoomConfiguration.cs) without using anything from them.
namespace ExtensionMethodsNamespace
{
}

namespace ShakeElements
{
}
