// An item of an AsynPhalanx: it shows the data given to it.
public interface IAsynPhalanxItem<TData>
{
    TData data { get; set; }
}
