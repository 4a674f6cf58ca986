// An item of an AsynPhalanx: the datum it shows.
public interface IAsynPhalanxItem<T>
{
    T data { get; set; }
}
