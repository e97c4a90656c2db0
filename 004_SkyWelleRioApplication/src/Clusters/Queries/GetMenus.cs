/*
 * Builds a flat list of menu entries from the Menu XML resource, linking each entry to its parent
 * by Id. The handler walks item groups, their item categories and the items under both, keeping
 * only items whose Visibility and ApplyRights are both true. A category or group is emitted only
 * when at least one of its items passes that filter. Each group is added once, as a root with a
 * null ParentId. A parent is appended after the first children that cause it to appear.
 */
using Sky.WelleRio.Application.Clusters.Contracts;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Resources;
using MediatR;
using CSharpFunctionalExtensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Clusters.Queries;
public static class GetMenus
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Culture is passed unchanged to XMLResourceReader, and null is allowed.
        /// </summary>
        public string? Culture { get; set; } = null!;

        private Query( string? culture)
        {
            Culture = culture;
        }

        public static Query Create(string? culture)
        {
            return new Query(culture);
        }
    }

    public sealed class Data
    {
        public int? ParentId { get; set; } = null;
        public int Id { get; set; }
        public string? Name { get; set; } = null!;
        public MenuDTO ToMenuDTO()
        {
            return new MenuDTO
            {
                ParentId = ParentId,
                Id = Id,
                Name = Name
            };
        }

    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        public Handler()
        {
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var reader = new XMLResourceReader<Resources.Menu>(Sky.WelleRio.Resources.Properties.Resources.Menu, query.Culture);
            // Only the first element returned by the reader supplies the item groups; if the
            // reader returns nothing, indexing element 0 throws.
            var itemGroups = reader.GetAll().Select(i => i.ItemGroups).ToList()[0];
            List<Data> data = new List<Data>();
            List<Data> itemCategoryToAdd = null!;
            List<Data> itemGroupToAdd = null!;

            foreach (var itemGroup in itemGroups)
            {
                foreach (var itemCategory in itemGroup.ItemCategories)
                {
                    // Items directly under a category get the category Id as their ParentId.
                    itemGroupToAdd = itemCategory.Items.Where(Item => Item.Visibility == true && Item.ApplyRights == true)
                                                    .Select(Item => new Data
                                                    {
                                                        ParentId = itemCategory.Id,
                                                        Id = Item.Id,
                                                        Name = Item.Label,
                                                    }).ToList();

                    // Categories with no surviving items are skipped, so no category or group
                    // entry is created for them.
                    if (itemGroupToAdd.Count > 0)
                    {
                        data.AddRange(itemGroupToAdd);
                        data.Add(new Data
                        {
                            ParentId = itemGroup.Id,
                            Id = itemCategory.Id,
                            Name = itemCategory.Label
                        });

                        // The check compares Id across all entries, not only group entries.
                        // Example: group 1 whose category 10 has visible items 100 and 101 yields
                        // 100→10, 101→10, 10→1, then 1 with a null parent. A second category 11
                        // adds its items and 11, but not group 1 again.
                        if (!data.Any(d => d.Id == itemGroup.Id))
                            data.Add(new Data
                            {
                                ParentId = null,
                                Id = itemGroup.Id,
                                Name = itemGroup.Label
                            });
                    }
                }

                // Items placed directly in a group are parented to the group Id.
                itemCategoryToAdd = itemGroup.Items.Where(Item => Item.Visibility == true && Item.ApplyRights == true)
                                        .Select(Item => new Data
                                        {
                                            ParentId = itemGroup.Id,
                                            Id = Item.Id,
                                            Name = Item.Label,
                                        }).ToList();

                if (itemCategoryToAdd.Count > 0)
                {
                    data.AddRange(itemCategoryToAdd);

                    // This is the same guard as for categories, so a group already added through
                    // its categories is not added again for its own items.
                    if (!data.Any(d => d.Id == itemGroup.Id))
                        data.Add(new Data
                        {
                            ParentId = null,
                            Id = itemGroup.Id,
                            Name = itemGroup.Label
                        });
                }
            }

            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
