// Namespaces the scripts import that hold no type here.
namespace Core.Scene {
}

namespace Core.SO {
}

namespace IScene {
}
