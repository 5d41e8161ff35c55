// Empty namespaces that the project's files name only in `using` lines: the Prime31 and JsonFx plug-ins (nothing of theirs is used).
namespace P31RestKit {}
namespace P31Chat {}
namespace JsonFx.Json {}

// ProductionConstant is the project's own namespace; it is declared here, empty, because nothing from it is used.
namespace ProductionConstant {}
