namespace Config
{
    // A page of the copy book: a kind of copy, a chapter or a turn.
    public class BookItem
    {
        public int id;
        public DotaType type;
    }
}
