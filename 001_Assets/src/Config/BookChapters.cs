using System.Collections.Generic;

namespace Config
{
    // The chapters of one kind of copy.
    public class BookChapters : BookItem
    {
        public List<BookChapter> chapters = new List<BookChapter>();
    }
}
