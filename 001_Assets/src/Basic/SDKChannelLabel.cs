// The channel the client is published through; sent to the server at login.
public enum SDKChannelLabel
{
    T100,
    T103,
    CHANNEL_4399,
    CHANNEL_muzhiwan,
    CHANNEL_leju,
    CHANNEL_ppzhushou,
    CHANNEL_xyyouxizhushou,
    CHANNEL_91,
    CHANNEL_aisi,
    CHANNEL_itools,
    CHANNEL_kuaiyong,
    CHANNEL_tongbutui,
    CHANNEL_QZONE,
}
