// Namespaces scripts name in their usings without using anything from them.
namespace ShareDef.CityRoom.Server { }
namespace CharacterController2D { }
