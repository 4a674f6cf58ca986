// An item of an AsynPhalanx: Build hands each item its data.
public interface IAsynPhalanxItem<T>
{
    T data { get; set; }
}
