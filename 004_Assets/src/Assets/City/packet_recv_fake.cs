// 서버 연동 전에 맵 정보를 흉내 내던 수신 패킷 (oncomplete_LoadMapInfo, oncomplete_LoadTileMap 의 인자)
public class packet_recv_fake_RequestMapInfo
{
}

public class packet_recv_fake_RequestMapTile
{
}
