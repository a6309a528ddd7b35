/*
 * Filters an in-memory product list by text and by structured criteria, builds autocomplete
 * suggestions and result statistics, and keeps a search history per instance. Each public method
 * hands its arguments straight to a private Internal counterpart. Almost every counterpart wraps
 * its work in try/catch and, on failure, returns the whole input list, an empty list or a default
 * object instead of throwing. The plain search and the quick filter trim the term, record it as
 * the current term and push it into the history before matching, so history grows as a side effect
 * of searching. Matching is case-insensitive substring search over name, series, category and the
 * id's string form, except in the criteria search, which can also be case-sensitive, whole-word or
 * regex-based.
 */
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;

namespace PelteDex.RenraBex.RenraBex.Managers
{
    /// <summary>
    /// Менеджер поиска по каталогу продукции
    /// </summary>
    internal sealed class ProductSearchManager : ISearchManager
    {
        #region Поля

        /// <summary>
        /// Required: the constructor throws ArgumentNullException when no service is passed.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// Holds the most recent query first, at most 50 entries, with no two entries equal when
        /// case is ignored.
        /// </summary>
        private List<string> _searchHistory;
        /// <summary>
        /// Holds the trimmed term of the last non-blank plain search; it is empty on construction,
        /// after a blank search and after ClearSearch.
        /// </summary>
        private string _currentSearchTerm;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор менеджера поиска
        /// </summary>
        /// <param name="productService">Сервис продуктов</param>
        public ProductSearchManager(IProductService productService)
        {
            _productService = productService ?? throw new ArgumentNullException(nameof(productService));
            // Starts empty for each instance, so history is not shared between manager instances.
            _searchHistory = new List<string>();
            _currentSearchTerm = string.Empty;
        }

        #endregion

        #region Методы поиска

        /// <summary>
        /// Поиск продуктов по строке поиска
        /// </summary>
        /// <param name="searchTerm">Строка поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        public List<ProductNew> SearchProducts(string searchTerm, BindingList<ProductNew> products)
        {
            // Plain search that also writes the trimmed term into history; SearchProductsInternal
            // holds the matching rules.
            var searchResults = SearchProductsInternal(searchTerm, products);
            return searchResults;
        }

        /// <summary>
        /// Продвинутый поиск с расширенными критериями
        /// </summary>
        /// <param name="criteria">Критерии поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        public List<ProductNew> AdvancedSearch(SearchCriteria criteria, BindingList<ProductNew> products)
        {
            // Unlike SearchProducts, this path never touches the history or the current term.
            var searchResults = AdvancedSearchInternal(criteria, products);
            return searchResults;
        }

        /// <summary>
        /// Поиск в определенных полях
        /// </summary>
        /// <param name="searchTerm">Строка поиска</param>
        /// <param name="fields">Поля для поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        public List<ProductNew> SearchInFields(string searchTerm, SearchField[] fields, BindingList<ProductNew> products)
        {
            // Does not record history either, and matching here is always a case-insensitive
            // substring test.
            var searchResults = SearchInFieldsInternal(searchTerm, fields, products);
            return searchResults;
        }

        #endregion

        #region Методы предложений и истории поиска

        /// <summary>
        /// Получает предложения поиска на основе частичного термина
        /// </summary>
        /// <param name="partialTerm">Частичный термин поиска</param>
        /// <param name="products">Коллекция продуктов</param>
        /// <returns>Список предложений поиска</returns>
        public List<string> GetSearchSuggestions(string partialTerm, BindingList<ProductNew> products)
        {
            // Reads only the products, not the history; suggestions come from names and series
            // only.
            var suggestions = GetSearchSuggestionsInternal(partialTerm, products);
            return suggestions;
        }

        /// <summary>
        /// Очищает последние результаты поиска
        /// </summary>
        public void ClearSearch()
        {
            ClearSearchInternal();
        }

        /// <summary>
        /// Подсвечивает найденные термины в результатах поиска
        /// </summary>
        /// <param name="products">Результаты поиска</param>
        /// <param name="searchTerms">Термины поиска</param>
        public void HighlightSearchTerms(List<ProductNew> products, string[] searchTerms)
        {
            HighlightSearchTermsInternal(products, searchTerms);
        }

        /// <summary>
        /// Получает историю поиска
        /// </summary>
        /// <returns>Список недавних поисковых запросов</returns>
        public List<string> GetSearchHistory()
        {
            // Returns a new list, so callers cannot change the stored history through it.
            var history = GetSearchHistoryInternal();
            return history;
        }

        /// <summary>
        /// Сохраняет поисковый запрос в историю
        /// </summary>
        /// <param name="searchTerm">Поисковый запрос для сохранения</param>
        public void SaveSearchToHistory(string searchTerm)
        {
            // SearchProductsInternal also calls this, so saving a term right after a plain search
            // only moves the same term back to the front.
            SaveSearchToHistoryInternal(searchTerm);
        }

        /// <summary>
        /// Очищает историю поиска
        /// </summary>
        public void ClearSearchHistory()
        {
            ClearSearchHistoryInternal();
        }


        #endregion

        #region Методы для MainPresenter

        /// <summary>
        /// Быстрая фильтрация продуктов по простому тексту
        /// </summary>
        /// <param name="filterText">Текст для фильтрации</param>
        /// <param name="products">Коллекция продуктов</param>
        /// <returns>Отфильтрованные продукты</returns>
        public List<ProductNew> QuickFilter(string filterText, BindingList<ProductNew> products)
        {
            // Goes through the plain search, so non-blank filter text is added to history like any
            // other search.
            var filteredResults = QuickFilterInternal(filterText, products);
            return filteredResults;
        }

        /// <summary>
        /// Получает статистику поиска
        /// </summary>
        /// <param name="searchResults">Результаты поиска</param>
        /// <returns>Статистика поиска</returns>
        public SearchStatistics GetSearchStatistics(List<ProductNew> searchResults)
        {
            var statistics = GetSearchStatisticsInternal(searchResults);
            return statistics;
        }

        #endregion

        #region Внутренние методы

        /// <summary>
        /// Внутренний метод поиска продуктов
        /// </summary>
        /// <param name="searchTerm">Строка поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        private List<ProductNew> SearchProductsInternal(string searchTerm, BindingList<ProductNew> products)
        {
            try
            {
                // Blank or whitespace-only input means no filter: the current term is reset,
                // nothing goes to history, and a copy of all products comes back.
                if (string.IsNullOrWhiteSpace(searchTerm))
                {
                    _currentSearchTerm = string.Empty;
                    return products.ToList();
                }

                // Trimming before saving and matching makes "  relay " and "relay" the same query.
                _currentSearchTerm = searchTerm.Trim();
                
                // Сохранение в историю
                SaveSearchToHistory(_currentSearchTerm);

                // Both sides are lowercased with the invariant culture, so matching ignores case
                // whatever the current thread culture is.
                var searchTermLower = _currentSearchTerm.ToLowerInvariant();

                // Базовый поиск по названию, серии, категории и ID
                var results = products.Where(p =>
                    (!string.IsNullOrEmpty(p.Name) && p.Name.ToLowerInvariant().Contains(searchTermLower)) ||
                    (!string.IsNullOrEmpty(p.Series) && p.Series.ToLowerInvariant().Contains(searchTermLower)) ||
                    (!string.IsNullOrEmpty(p.Category) && p.Category.ToLowerInvariant().Contains(searchTermLower)) ||
                    p.Id.ToString().Contains(searchTermLower)
                ).ToList();

                // A product is kept if any one of the four fields contains the term, and the
                // original order is preserved; the id is compared as text, so term "12" also
                // matches an id whose string form is "3124".
                return results;
            }
            catch (Exception)
            {
                // Any exception while filtering yields an unfiltered copy, so the caller gets the
                // full list and no error.
                return products.ToList();
            }
        }

        /// <summary>
        /// Продвинутый поиск с расширенными критериями
        /// </summary>
        /// <param name="criteria">Критерии поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        private List<ProductNew> AdvancedSearchInternal(SearchCriteria criteria, BindingList<ProductNew> products)
        {
            try
            {
                // A null criteria object means no filtering at all.
                if (criteria == null)
                    return products.ToList();

                // The filters below chain lazily and combine with AND; nothing runs until ToList
                // at the end, which is why exceptions thrown inside the lambdas are still caught
                // by this try.
                var results = products.AsEnumerable();

                // Поиск по тексту (если указан)
                if (!string.IsNullOrWhiteSpace(criteria.SearchTerm))
                {
                    // The term is lowered here only in case-insensitive mode; SearchInTextInternal
                    // lowers both sides itself as well.
                    var searchTerm = criteria.CaseSensitive ? criteria.SearchTerm : criteria.SearchTerm.ToLowerInvariant();
                    
                    results = results.Where(p =>
                    {
                        // Resolved for each product: a null Fields array behaves as
                        // SearchField.All, while an empty non-null array leaves nothing to check,
                        // so every product fails the text test.
                        var fields = criteria.Fields ?? new[] { SearchField.All };
                        
                        foreach (var field in fields)
                        {
                            // Fields combine with OR: the first matching field returns true, and a
                            // field listed twice is simply checked twice.
                            switch (field)
                            {
                                case SearchField.Name:
                                    if (SearchInTextInternal(p.Name, searchTerm, criteria))
                                        return true;
                                    break;
                                case SearchField.Series:
                                    if (SearchInTextInternal(p.Series, searchTerm, criteria))
                                        return true;
                                    break;
                                case SearchField.Category:
                                    if (SearchInTextInternal(p.Category, searchTerm, criteria))
                                        return true;
                                    break;
                                case SearchField.ProductId:
                                    // The id is searched through its string form, so the
                                    // whole-word and regex options apply to it too.
                                    if (SearchInTextInternal(p.Id.ToString(), searchTerm, criteria))
                                        return true;
                                    break;
                                // All tries name, series, category and id in that order and stops
                                // at the first hit.
                                case SearchField.All:
                                    if (SearchInTextInternal(p.Name, searchTerm, criteria) ||
                                        SearchInTextInternal(p.Series, searchTerm, criteria) ||
                                        SearchInTextInternal(p.Category, searchTerm, criteria) ||
                                        SearchInTextInternal(p.Id.ToString(), searchTerm, criteria))
                                        return true;
                                    break;
                            }
                        }
                        // Reached only when none of the listed fields matched.
                        return false;
                    });
                }

                // Фильтрация по серии
                if (!string.IsNullOrWhiteSpace(criteria.ProductSeries))
                {
                    // Unlike the text search, the series must equal the value exactly apart from
                    // case: "A1" keeps series "a1" but not "A10".
                    results = results.Where(p => 
                        string.Equals(p.Series, criteria.ProductSeries, StringComparison.OrdinalIgnoreCase));
                }

                // Фильтрация по категории
                if (!string.IsNullOrWhiteSpace(criteria.ProductCategory))
                {
                    // Uses the same exact, case-ignoring comparison as the series filter.
                    results = results.Where(p => 
                        string.Equals(p.Category, criteria.ProductCategory, StringComparison.OrdinalIgnoreCase));
                }

                // Фильтрация по статусу
                if (criteria.IsDiscontinued.HasValue)
                {
                    // A product counts as discontinued when State is false, so IsDiscontinued =
                    // true keeps State == false items and false keeps State == true items.
                    results = results.Where(p => 
                        (!p.State) == criteria.IsDiscontinued.Value);
                }

                // Фильтрация по наличию обновлений
                if (criteria.HasUpdate.HasValue)
                {
                    // A null HasUpdate skips this filter; true or false keeps only products whose
                    // UpdateAvailable equals it.
                    results = results.Where(p => 
                        p.UpdateAvailable == criteria.HasUpdate.Value);
                }

                // Materializing here runs every chained filter in one pass over the products.
                return results.ToList();
            }
            catch (Exception)
            {
                // Any failure, including one raised while the lazy filters run, returns every
                // product unfiltered.
                return products.ToList();
            }
        }

        /// <summary>
        /// Поиск в определенных полях
        /// </summary>
        /// <param name="searchTerm">Строка поиска</param>
        /// <param name="fields">Поля для поиска</param>
        /// <param name="products">Коллекция продуктов для поиска</param>
        /// <returns>Найденные продукты</returns>
        private List<ProductNew> SearchInFieldsInternal(string searchTerm, SearchField[] fields, BindingList<ProductNew> products)
        {
            try
            {
                // Unlike AdvancedSearch, a null or empty fields array here returns every product
                // instead of none.
                if (string.IsNullOrWhiteSpace(searchTerm) || fields is null || fields.Length == 0)
                    return products.ToList();

                // Matching is always case-insensitive substring here, with no whole-word or regex
                // options, and the term is neither trimmed nor saved to history.
                var searchLower = searchTerm.ToLowerInvariant();
                var results = products.Where(p =>
                {
                    foreach (var field in fields)
                    {
                        // Uses the same per-field OR logic as the criteria search; null or empty
                        // field text never matches.
                        switch (field)
                        {
                            case SearchField.Name:
                                if (!string.IsNullOrEmpty(p.Name) && p.Name.ToLowerInvariant().Contains(searchLower))
                                    return true;
                                break;
                            case SearchField.Series:
                                if (!string.IsNullOrEmpty(p.Series) && p.Series.ToLowerInvariant().Contains(searchLower))
                                    return true;
                                break;
                            case SearchField.Category:
                                if (!string.IsNullOrEmpty(p.Category) && p.Category.ToLowerInvariant().Contains(searchLower))
                                    return true;
                                break;
                            case SearchField.ProductId:
                                if (p.Id.ToString().Contains(searchLower))
                                    return true;
                                break;
                            // All checks the same four fields as SearchProductsInternal, so
                            // passing { All } gives the same matches as SearchProducts, except
                            // that the term is not trimmed and nothing is recorded.
                            case SearchField.All:
                                if ((!string.IsNullOrEmpty(p.Name) && p.Name.ToLowerInvariant().Contains(searchLower)) ||
                                    (!string.IsNullOrEmpty(p.Series) && p.Series.ToLowerInvariant().Contains(searchLower)) ||
                                    (!string.IsNullOrEmpty(p.Category) && p.Category.ToLowerInvariant().Contains(searchLower)) ||
                                    p.Id.ToString().Contains(searchLower))
                                    return true;
                                break;
                        }
                    }
                    return false;
                }).ToList();

                return results;
            }
            catch (Exception)
            {
                return products.ToList();
            }
        }

        /// <summary>
        /// Получает предложения поиска на основе частичного термина
        /// </summary>
        /// <param name="partialTerm">Частичный термин поиска</param>
        /// <param name="products">Коллекция продуктов</param>
        /// <returns>Список предложений поиска</returns>
        private List<string> GetSearchSuggestionsInternal(string partialTerm, BindingList<ProductNew> products)
        {
            try
            {
                // Blank input yields no suggestions rather than every name.
                if (string.IsNullOrWhiteSpace(partialTerm))
                    return new List<string>();

                var termLower = partialTerm.ToLowerInvariant();
                // The set drops a series value identical to a name already added; it compares with
                // the default ordinal rule, so "Relay" and "relay" both stay.
                var suggestions = new HashSet<string>();

                // Предложения из названий продуктов
                var nameMatches = products.Where(p => !string.IsNullOrEmpty(p.Name))
                    .Where(p => p.Name.ToLowerInvariant().Contains(termLower))
                    .Select(p => p.Name)
                    .Distinct()
                    .Take(5);

                // Adds at most five distinct names, in the order the products appear.
                foreach (var name in nameMatches)
                    suggestions.Add(name);

                // Предложения из серий
                var seriesMatches = products.Where(p => !string.IsNullOrEmpty(p.Series))
                    .Where(p => p.Series.ToLowerInvariant().Contains(termLower))
                    .Select(p => p.Series)
                    .Distinct()
                    .Take(5);

                // Up to five series are added after the names.
                foreach (var series in seriesMatches)
                    suggestions.Add(series);

                // The result holds at most ten items, five per source, and fewer when a series
                // equals a name.
                return suggestions.Take(10).ToList();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Очищает последние результаты поиска
        /// </summary>
        private void ClearSearchInternal()
        {
            try
            {
                // Only resets the current term; the history is kept, and ClearSearchHistory
                // empties it.
                _currentSearchTerm = string.Empty;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Подсвечивает найденные термины в результатах поиска
        /// </summary>
        /// <param name="products">Результаты поиска</param>
        /// <param name="searchTerms">Термины поиска</param>
        private void HighlightSearchTermsInternal(List<ProductNew> products, string[] searchTerms)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Получает историю поиска
        /// </summary>
        /// <returns>Список недавних поисковых запросов</returns>
        private List<string> GetSearchHistoryInternal()
        {
            try
            {
                // Stored entries are already unique ignoring case; this returns the ten newest,
                // newest first.
                return _searchHistory.Distinct().Take(10).ToList();
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Сохраняет поисковый запрос в историю
        /// </summary>
        /// <param name="searchTerm">Поисковый запрос для сохранения</param>
        private void SaveSearchToHistoryInternal(string searchTerm)
        {
            try
            {
                // Blank terms are never stored.
                if (string.IsNullOrWhiteSpace(searchTerm))
                    return;

                // Example: saving "a" into ["b", "A"] trims it, removes "A" as a case-insensitive
                // duplicate and yields ["a", "b"].
                var normalizedTerm = searchTerm.Trim();
                
                // Удаляем дубликаты
                _searchHistory.RemoveAll(term => string.Equals(term, normalizedTerm, StringComparison.OrdinalIgnoreCase));
                
                // Добавляем в начало
                _searchHistory.Insert(0, normalizedTerm);
                
                // Ограничиваем размер истории
                if (_searchHistory.Count > 50)
                {
                    // Keeps the 50 newest entries; with 50 already stored, adding a new term drops
                    // the oldest one.
                    _searchHistory = _searchHistory.Take(50).ToList();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Очищает историю поиска
        /// </summary>
        private void ClearSearchHistoryInternal()
        {
            try
            {
                // Empties the list in place; the current term is left unchanged.
                _searchHistory.Clear();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Методы для MainPresenter


        /// <summary>
        /// Быстрая фильтрация продуктов по простому тексту
        /// </summary>
        /// <param name="filterText">Текст для фильтрации</param>
        /// <param name="products">Коллекция продуктов</param>
        /// <returns>Отфильтрованные продукты</returns>
        private List<ProductNew> QuickFilterInternal(string filterText, BindingList<ProductNew> products)
        {
            try
            {
                // Blank filter text returns all products without resetting the current term,
                // unlike the same input passed to SearchProducts.
                if (string.IsNullOrWhiteSpace(filterText))
                    return products.ToList();

                // Non-blank text goes through the full plain search, including the save to
                // history.
                return SearchProductsInternal(filterText, products);
            }
            catch (Exception)
            {
                return products.ToList();
            }
        }

        /// <summary>
        /// Получает статистику поиска
        /// </summary>
        /// <param name="searchResults">Результаты поиска</param>
        /// <returns>Статистика поиска</returns>
        private SearchStatistics GetSearchStatisticsInternal(List<ProductNew> searchResults)
        {
            try
            {
                // Discontinued again means State == false, matching the criteria filter.
                var statistics = new SearchStatistics
                {
                    TotalResults = searchResults.Count,
                    DiscontinuedCount = searchResults.Count(p => !p.State),
                    UpdateAvailableCount = searchResults.Count(p => p.UpdateAvailable),
                    SeriesDistribution = searchResults.Where(p => !string.IsNullOrEmpty(p.Series))
                        .GroupBy(p => p.Series)
                        .ToDictionary(g => g.Key, g => g.Count()),
                    CategoryDistribution = searchResults.Where(p => !string.IsNullOrEmpty(p.Category))
                        .GroupBy(p => p.Category)
                        .ToDictionary(g => g.Key, g => g.Count())
                };

                // The unique counts are the dictionary sizes, and grouping is case-sensitive, so
                // series "S1", "S1", "s1" give {S1: 2, s1: 1} and a count of 2; products with a
                // null or empty series or category are left out of the distributions but still
                // count in TotalResults.
                statistics.UniqueSeriesCount = statistics.SeriesDistribution.Count;
                statistics.UniqueCategoryCount = statistics.CategoryDistribution.Count;

                return statistics;
            }
            catch (Exception)
            {
                // A failure, such as a null list, returns a SearchStatistics holding its default
                // values.
                return new SearchStatistics();
            }
        }

        #endregion

        #region Внутренние методы

        /// <summary>
        /// Ищет текст в строке с учетом критериев поиска
        /// </summary>
        /// <param name="text">Текст для поиска</param>
        /// <param name="searchTerm">Поисковый термин</param>
        /// <param name="criteria">Критерии поиска</param>
        /// <returns>True, если текст содержит поисковый термин</returns>
        private bool SearchInTextInternal(string text, string searchTerm, SearchCriteria criteria)
        {
            // Null or empty text never matches, and neither does an empty term.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(searchTerm))
                return false;

            // In case-insensitive mode both sides are lowered with the invariant culture before
            // any comparison.
            var textToSearch = criteria.CaseSensitive ? text : text.ToLowerInvariant();
            var termToFind = criteria.CaseSensitive ? searchTerm : searchTerm.ToLowerInvariant();

            // WholeWordOnly is checked first, so when it and UseRegex are both set the term is
            // compared as a literal word and no regex is used.
            if (criteria.WholeWordOnly)
            {
                // Поиск целых слов
                var words = textToSearch.Split(new char[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                // Words are split only on space, tab and line breaks, so punctuation stays
                // attached: term "relay" matches "power relay" but not "relay, 24v".
                return words.Any(word => string.Equals(word, termToFind, 
                    criteria.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
            }
            else if (criteria.UseRegex)
            {
                // Регулярное выражение
                try
                {
                    // In case-insensitive mode the lowered pattern runs against the lowered text.
                    return System.Text.RegularExpressions.Regex.IsMatch(textToSearch, termToFind);
                }
                catch
                {
                    // A pattern the regex engine rejects, for example one with an unbalanced
                    // bracket, falls back to a plain substring test of the same text.
                    return textToSearch.Contains(termToFind);
                }
            }
            else
            {
                // Простой поиск подстроки
                return textToSearch.Contains(termToFind);
            }
        }

        #endregion
    }
}
