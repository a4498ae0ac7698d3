/*
 * Holds paging bounds that start at offset 0 and limit 10 and can be changed only through object
 * initializers, each of which silently ignores values outside its allowed range.
 */
namespace Phoenix.Contracts.Base
{
    public class PagedRequest
    {
        private int? _offset;
        private int? _limit;

        public PagedRequest()
        {
            _offset = 0;
            _limit = 10;
        }

        public int? Offset
        {
            get => _offset;
            init
            {
                // The constructor has already set _offset to 0, so only positive offsets replace
                // it; Offset = -5 keeps 0, Offset = 20 stores 20.
                if (value != null && value.Value > _offset)
                    _offset = value;
            }
        }

        public int? Limit
        {
            get => _limit;
            init
            {
                // Null, zero or negative limits are ignored and leave the default 10; Limit = 25
                // stores 25.
                if (value != null && value.Value > 0)
                    _limit = value;
            }
        }
    }
}
