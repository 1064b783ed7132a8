// using 으로만 참조되는 네임스페이스
namespace SyleRen.Statics { }
namespace SyleRen.DesignPattern { }
namespace SyleRen.Util { }
namespace SyleRen.Network.Network { }
namespace SyleRen.Network.NetworkSocket.Client.HttpHandler { }
namespace SyleRen.Storage { }
namespace SyleRen.Extension.ExtensionMethod { }
namespace SyleRen.Network.Events { }
namespace SyleRen.Collection { }
namespace SyleRen.Core { }
namespace SyleRen.Network.Packet.Payloads { }
namespace SyleRen.Network.Base { }
