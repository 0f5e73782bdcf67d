/*
 * Ties a Progress<long> upload reporter to the BlobClient it was created for, so a handler
 * receiving progress counts can also reach the blob being uploaded through the BlobClient
 * property.
 */
using Azure.Storage.Blobs;
using System;

namespace ErrorReporter
{
    public class BlobUploadProgressChange : Progress<long>
    {
        private readonly BlobClient _blobClient;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="blobClient">blobClient</param>
        public BlobUploadProgressChange(BlobClient blobClient)
        {
            this._blobClient = blobClient;
        }

        /// <summary>
        /// Get blob client.
        /// </summary>
        public BlobClient BlobClient
        {
            get { return this._blobClient; }
        }
    }
}
