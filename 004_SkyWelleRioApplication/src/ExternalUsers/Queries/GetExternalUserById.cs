/*
 * Reads one external user by id for display. Handle looks the user up and returns NotFound when
 * the id is absent or a user-type error when the user is not external. When the user has a photo
 * key, Handle downloads that photo from storage with the query's access token and inlines it as a
 * data URI. Data holds the result, and ToExternalUserDTO copies it field for field into the
 * contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Providers;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.ExternalUsers.Contracts;

namespace Sky.WelleRio.Application.ExternalUsers.Queries
{
    public static class GetExternalUserById
    {
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            public Id UserId { get; set; }
            /// <summary>
            /// Used only when the user has a photo key. Otherwise no storage object is created.
            /// </summary>
            public string AWSAccessToken { get; set; }
            private Query(Id userId, string awsAccessToken)
            {
                UserId = userId;
                AWSAccessToken = awsAccessToken;
            }
            public static Query Create(Id userId, string awsAccessToken)
            {
                return new Query(userId, awsAccessToken);
            }
        }

        public sealed class Data
        {
            public string? UserName { get; set; } = null;
            public string? LoginId { get; set; } = null;
            public int? UserScopeId { get; set; }
            public string? Email { get; set; }
            public string? MobileNumber { get; set; }
            public string? UserPhotoKey { get; set; }
            /// <summary>
            /// UserPhotoKey here holds the inlined data URI built by Handle, not the stored key.
            /// </summary>
            public ExternalUserDTO ToExternalUserDTO()
            {
                return new ExternalUserDTO
                {
                    UserName = this.UserName,
                    LoginId = this.LoginId,
                    UserScopeId = this.UserScopeId,
                    Email = this.Email,
                    MobileNumber = this.MobileNumber,
                    UserPhotoKey = this.UserPhotoKey
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
        {
            private readonly IReadOnlyRepository<User> _userReadRepo;
            public Handler(IReadOnlyRepository<User> userReadRepo)
            {
                _userReadRepo = userReadRepo;
            }
            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var user = _userReadRepo.GetAll()
                                          .TryFirst(u => u.UserId == query.UserId);

                // The existence check comes before the type check, so an unknown id always gives
                // NotFound.
                if (user.HasNoValue)
                    return Task.FromResult((Result<Data, Error>)Error.NotFound(typeof(User).Name, "User", $"{query.UserId}"));
                else if (user.Value.UserTypeId != UserType.ExternalUser)
                    return Task.FromResult((Result<Data, Error>)User.UserTypeNotExternalUser());

                string? userPhoto = null;
                // A null, empty or whitespace-only key counts as no photo, and UserPhotoKey stays
                // null.
                if (!String.IsNullOrWhiteSpace(user.Value.PhotoKey))
                {
                    // A failure to create storage from the token ends the query with that error,
                    // even though the user itself was found.
                    var storage = Storage.Create(query.AWSAccessToken);
                    if (storage.IsFailure)
                        return Task.FromResult((Result<Data, Error>)storage.Error);
                    var getUserPhotoTask = storage.Value.GetAsync($"User/{user.Value.PhotoKey}");
                    // Reading Result blocks until the download finishes. A failed download ends
                    // the query with the storage error instead of returning the user without a
                    // photo.
                    if (getUserPhotoTask.Result.IsFailure)
                        return Task.FromResult((Result<Data, Error>)getUserPhotoTask.Result.Error);
                    // The content type and the text data go into a data URI: a content type of
                    // image/png gives "data:image/png;base64," followed by TextData as is.
                    userPhoto = $@"data:{getUserPhotoTask.Result.Value.Data.ContentType};base64,{getUserPhotoTask.Result.Value.Data.TextData}";
                }


                return Task.FromResult((Result<Data, Error>)new Data
                {
                    UserName = user.Value.UserName,
                    LoginId = user.Value.LoginId,
                    UserScopeId = user.Value.UserScopeId,
                    UserPhotoKey = userPhoto,
                    Email = user.Value.Email,
                    MobileNumber = user.Value.MobileNumber

                });
            }
        }
    }
}
