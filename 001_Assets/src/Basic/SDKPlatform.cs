// The platform the client is published on; its name is sent to the server at login.
public enum SDKPlatform
{
    zalmerio,
    uc,
    uc_donggu,
    jaltelin_lengjing,
    jaltelin_4399,
    jaltelin_muzhiwan,
    jaltelin_leju,
    jaltelin_onesdk,
    jaltelin_haima,
    pcl_facebook,
    dorvevia_qzone,
    H5,
    CYOU,
    PP,
    UC,
    ONESTORE,
    FB,
    Kakao,
}
