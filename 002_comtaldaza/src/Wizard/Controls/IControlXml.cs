/*
 * Declares contracts for controls that render, and for controls that load and save through an
 * assigned XmlElement.
 */
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
    public interface IControlRenderer
    {
        void InitializeEngine();
        void StartRendering();
        void StopRendering();
    }
    public interface IControlXml
    {
        XmlElement XmlElement { get; set; }
        string Filter { get; set; }
        void LoadFromXml();
        void SaveToXml();

    }
}
