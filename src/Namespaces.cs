// Several scripts import the namespaces QL, Master, nDebug and MasterDataTable ("using QL;" ...) but use nothing
// from them: every type they use is global. A namespace with no type in it is not emitted, so the using would not
// resolve; each namespace holds one empty type so that it exists.
namespace QL { internal static class Namespace { } }
namespace Master { internal static class Namespace { } }
namespace nDebug { internal static class Namespace { } }
namespace MasterDataTable { internal static class Namespace { } }
