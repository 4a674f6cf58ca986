namespace Config
{
    // A turn of the book, in its chapter.
    public class BookTurn : BookItem
    {
        public Turn turn;
        public BookChapter chapter;
    }
}
