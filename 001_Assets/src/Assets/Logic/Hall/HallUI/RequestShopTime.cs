// The hall's name for the reply to 15514 (the shop times); the hall reads only its error code.
public class RequestShopTime
{
}
