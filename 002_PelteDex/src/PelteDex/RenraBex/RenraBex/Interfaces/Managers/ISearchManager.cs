using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex.Classes;
using PelteDex.RenraBex.RenraBex.Core.Models;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;

namespace PelteDex.RenraBex.RenraBex.Interfaces.Managers
{
    /// <summary>
    /// Search field options for targeted searching
    /// </summary>
    public enum SearchField
    {
        /// <summary>
        /// Search targets; All covers every field and is the last member, so new fields should be
        /// added before it.
        /// </summary>
        Name,
        Description,
        Series,
        Category,
        ProductId,
        Properties,
        All
    }


    /// <summary>
    /// Interface for managing search operations and functionality
    /// </summary>
    public interface ISearchManager
    {
        /// <summary>
        /// Searches products based on search term
        /// </summary>
        /// <param name="searchTerm">Term to search for</param>
        /// <param name="products">Products to search within</param>
        /// <returns>Filtered list of matching products</returns>
        List<ProductNew> SearchProducts(string searchTerm, BindingList<ProductNew> products);

        /// <summary>
        /// Performs advanced search with multiple criteria
        /// </summary>
        /// <param name="criteria">Search criteria to apply</param>
        /// <param name="products">Products to search within</param>
        /// <returns>Filtered list of matching products</returns>
        List<ProductNew> AdvancedSearch(SearchCriteria criteria, BindingList<ProductNew> products);

        /// <summary>
        /// Searches within specific fields only
        /// </summary>
        /// <param name="searchTerm">Term to search for</param>
        /// <param name="fields">Fields to search within</param>
        /// <param name="products">Products to search within</param>
        /// <returns>Products matching the search</returns>
        List<ProductNew> SearchInFields(string searchTerm, SearchField[] fields, BindingList<ProductNew> products);

        /// <summary>
        /// Gets search suggestions based on current input
        /// </summary>
        /// <param name="partialTerm">Partial search term</param>
        /// <param name="products">Products to get suggestions from</param>
        /// <returns>List of suggested search terms</returns>
        List<string> GetSearchSuggestions(string partialTerm, BindingList<ProductNew> products);

        /// <summary>
        /// Clears current search and restores all products
        /// </summary>
        void ClearSearch();

        /// <summary>
        /// Highlights search terms in current display
        /// </summary>
        /// <param name="products">Products to highlight in</param>
        /// <param name="searchTerms">Terms to highlight</param>
        void HighlightSearchTerms(List<ProductNew> products, string[] searchTerms);

        /// <summary>
        /// Gets recent search history
        /// </summary>
        /// <returns>List of recent searches</returns>
        List<string> GetSearchHistory();

        /// <summary>
        /// Saves search term to history
        /// </summary>
        /// <param name="searchTerm">Term to save</param>
        void SaveSearchToHistory(string searchTerm);

        /// <summary>
        /// Clears search history
        /// </summary>
        void ClearSearchHistory();

        /// <summary>
        /// Performs fuzzy search on product names and descriptions
        /// </summary>
        /// <param name="searchTerm">Term to search for</param>
        /// <param name="products">Products to search within</param>
        /// <returns>Products with matches, ranked by relevance</returns>
        List<ProductNew> QuickFilter(string searchTerm, BindingList<ProductNew> products);

        /// <summary>
        /// Gets statistics about current search results
        /// </summary>
        /// <param name="searchResults">Current search results</param>
        /// <returns>Search statistics</returns>
        SearchStatistics GetSearchStatistics(List<ProductNew> searchResults);
    }
}
