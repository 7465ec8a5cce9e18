/*
 * Passes each publish request to an exporter adapter that the shared factory creates for the
 * chosen publisher option. The sync and async methods act alike, and a new adapter is requested on
 * every call.
 */
namespace Cyvovo.Beldalio.Extensions.EasyAccess
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using CyvovoWebServices.VPS.Models.EasyAccess;

    internal class EasyAccessPresentationPublisher : IEasyAccessPresentationPublisher
    {
        public EasyAccessPublishingResult Publish(PublisherOptions publisherOption, BeldalioPresentationTask beldalioPresentationTask, EasyAccessProject easyAccessProject)
        {
            return PresentationExporterAdapterFactory.Instance.CreatePresentationExporterAdapter(publisherOption).Publish(beldalioPresentationTask, easyAccessProject);
        }

        public Task<EasyAccessPublishingResult> PublishAsync(PublisherOptions publisherOption, BeldalioPresentationTask beldalioPresentationTask, EasyAccessProject easyAccessProject, Progress<EasyAccessPublishingProgress> progress, CancellationToken cancellationToken)
        {
            // Progress and the cancellation token are handed to the adapter unchanged.
            return PresentationExporterAdapterFactory.Instance.CreatePresentationExporterAdapter(publisherOption).PublishAsync(beldalioPresentationTask, easyAccessProject, progress, cancellationToken);
        }
    }
}
