// Stand-in for Brother b-PAC 3 (bpac.Document, COM): opens a label template (.lbx), sets its texts and barcodes and
// prints it on a Brother label printer. Here nothing is rendered: the template's objects are the names the caller
// sets, and each PrintOut writes the label as a text file to
// ${BPAC_STANDIN_DIR:-$HOME/Printed}/<printer>/<yyyyMMdd-HHmmss-fff>-<template>.txt
// (template path, printer, copies, then one "name: text" line per object and barcode, in the order they were set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace bpac
{
    public enum PrintOptionConstants { bpoDefault = 0 }

    public class Object
    {
        public string Name { get; internal set; }
        public string Text { get; set; }
    }

    public class Document
    {
        private string _template;
        private string _printer = "Brother QL";
        private readonly List<Object> _objects = new List<Object>();
        private readonly List<Object> _barcodes = new List<Object>();

        /// <summary>The template file is not read (no template is at hand); the stand-in keeps its path.</summary>
        public bool Open(string filePath)
        {
            _template = filePath;
            _objects.Clear();
            _barcodes.Clear();
            return true;
        }

        public bool SetPrinter(string printerName, bool fitPage)
        {
            _printer = printerName;
            return true;
        }

        public Object GetObject(string name)
        {
            var item = _objects.FirstOrDefault(o => o.Name == name);
            if (item == null)
                _objects.Add(item = new Object { Name = name });
            return item;
        }

        public int GetBarcodeIndex(string name)
        {
            int index = _barcodes.FindIndex(b => b.Name == name);
            if (index < 0)
            {
                _barcodes.Add(new Object { Name = name });
                index = _barcodes.Count - 1;
            }
            return index;
        }

        public bool SetBarcodeData(int index, string data)
        {
            _barcodes[index].Text = data;
            return true;
        }

        public bool StartPrint(string docName, PrintOptionConstants option) => _template != null;

        public bool PrintOut(int copyCount, PrintOptionConstants option)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("BPAC_STANDIN_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Printed"), _printer);
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Path.GetFileNameWithoutExtension(_template.Replace('\\', '/')) + ".txt");
            var lines = new List<string> { "Vorlage: " + _template, "Drucker: " + _printer, "Kopien: " + copyCount };
            lines.AddRange(_barcodes.Select(b => "Barcode " + b.Name + ": " + b.Text));
            lines.AddRange(_objects.Select(o => o.Name + ": " + o.Text));
            File.WriteAllLines(file, lines);
            return true;
        }

        public bool EndPrint() => true;

        public void Close()
        {
            _template = null;
        }
    }
}
