/*
 * Carries optional image bytes with their MIME type and a storage access token, and drives
 * uploads, replacements and deletions through the Storage provider. Create requires that bytes and
 * MIME type come together and that the type is PNG or JPEG. AddPhoto and UpdatePhoto build a
 * storage client from the token, call its async methods and wait on their results synchronously,
 * returning the stored path or null.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Providers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sky.NetCore.Model.ValueObjects
{
    public class Photo : ValueObject
    {
        public byte[] Bytes
        {
            get; set;
        }

        public string MimeType
        {
            get; set;
        }

        public string AWSAccessToken
        {
            get; set;
        }

        public Photo(
            byte[] bytes,
            string mimeType,
            string awsAccessToken)
        {
            Bytes = bytes;
            MimeType = mimeType;
            AWSAccessToken = awsAccessToken;
        }

        public static Result<Photo, Error> Create(
            byte[] bytes,
            string mimeType,
            string awsAccessToken)
        {
            // Bytes without a type, or a type without bytes, is rejected.
            if ((bytes != null && string.IsNullOrWhiteSpace(mimeType)) ||
                (bytes == null && !string.IsNullOrWhiteSpace(mimeType)))
                return Error.ValueInvalid("Photo", "Photo");

            // When neither is given, the result is an empty photo that keeps the token, so
            // UpdatePhoto can still delete an existing file.
            if (bytes == null && string.IsNullOrWhiteSpace(mimeType))
                return new Photo(null, null, awsAccessToken);

            if (!Types.Contains(mimeType))
                return Error.ValueInvalid("Type", "Type");

            return new Photo(bytes, mimeType, awsAccessToken);
        }

        public Result<string, Error> AddPhoto(string entityName)
        {
            string photoPath = null;

            // With no bytes nothing is uploaded, and the result holds a null path.
            if (Bytes != null)
            {
                var configResult = Storage.Create(AWSAccessToken);

                if (configResult.IsFailure)
                    return configResult.Error;

                var stream = new MemoryStream(Bytes);                
                var uploadPhoto = configResult.Value.PostAsync(entityName, stream.ToArray(), MimeType);

                if (uploadPhoto.Result.IsFailure)
                    return uploadPhoto.Result.Error;

                photoPath = uploadPhoto.Result.Value;
            }

            return photoPath;
        }

        public Result<string, Error> UpdatePhoto(
            string entityName,
            string currentPhotoByte)
        {
            string photoPath = null;

            if (!string.IsNullOrWhiteSpace(currentPhotoByte))
            {
                var configResult = Storage.Create(AWSAccessToken);

                if (configResult.IsFailure)
                    return configResult.Error;

                // The current file is addressed as entity name, slash, stored name, e.g.
                // "users/abc.png".
                var url = entityName + "/" + currentPhotoByte;

                // New bytes replace the stored file and return its new path; without bytes the
                // file is deleted and the path stays null.
                if (Bytes != null)
                {
                    var stream = new MemoryStream(Bytes);
                    var updatePhoto = configResult.Value.PutAsync(entityName, url, stream.ToArray(), MimeType);

                    if (updatePhoto.Result.IsFailure)
                        return updatePhoto.Result.Error;

                    photoPath = updatePhoto.Result.Value;
                }
                else
                {
                    var updatePhoto = configResult.Value.DeleteAsync(url);

                    if (updatePhoto.Result.IsFailure)
                        return updatePhoto.Result.Error;
                }
            }
            else
            {
                // With no current file this branch works like AddPhoto: it uploads if bytes exist
                // and otherwise returns null.
                if (Bytes != null)
                {
                    var configResult = Storage.Create(AWSAccessToken);

                    if (configResult.IsFailure)
                        return configResult.Error;

                    var stream = new MemoryStream(Bytes);
                    var uploadPhoto = configResult.Value.PostAsync(entityName, stream.ToArray(), MimeType);

                    if (uploadPhoto.Result.IsFailure)
                        return uploadPhoto.Result.Error;

                    photoPath = uploadPhoto.Result.Value;
                }
            }

            return photoPath;
        }

        public bool IsValidSize(int maximumPhotoSize)
        {
            // A photo without bytes always passes the size check.
            return Bytes == null || Bytes.Length <= maximumPhotoSize;
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            // Equality compares the type and the byte count only, not the bytes themselves.
            yield return MimeType;
            yield return Bytes?.Length;
        }

        /// <summary>
        /// Create accepts a MIME type only if it exactly matches an entry in this list, case
        /// included.
        /// </summary>
        private static List<string> Types = new List<string> { "image/png", "image/jpeg" };
    }
}
