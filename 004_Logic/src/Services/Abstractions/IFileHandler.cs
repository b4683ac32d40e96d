/*
 * File actions: opening a file with the default program or after asking, choosing a JSON file to
 * open, saving DOCX, JSON and PDF through optional option objects, and printing a PDF. Only
 * AskToOpenFileAsync and OpenFileWithDefaultProgram return no Result.
 */
using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    public interface IFileHandler
    {
        Task AskToOpenFileAsync(string filePath);
        void OpenFileWithDefaultProgram(string filePath);
        FluentResults.Result<string> OpenJson(OpenFileOptions? options = default);
        Task<FluentResults.Result> SaveDocxAsync(SaveFileOptions? options = default);
        Task<FluentResults.Result> SaveJsonAsync(SaveFileOptions? options = default);
        Task<FluentResults.Result> SavePdfAsync(SaveFileOptions? options = default);
        FluentResults.Result PrintPdf(string pdfFilePath);
    }

}
