/*
 * Forward-only scanner over an XML string. Each Read moves to the next '<', takes the tag name up
 * to a space or '>', and for opening tags stores the trimmed text up to the next '<' as content.
 * Read(endingTag) returns false once that closing tag appears, which suits reading loops.
 */
using UnityEngine;
 
public class TinyXmlReader
{
   private string xmlString = string.Empty;
   private int idx;
 
   public bool isOpeningTag = false;
   public string tagName = string.Empty;
   public string content = string.Empty;
 
   public TinyXmlReader(string newXmlString) 
   {
      xmlString = newXmlString;
   }
 
   private int IndexOf(char _c, int _i)
   {
      for (int i = _i; i < xmlString.Length; i++)
      {
         if (xmlString[i] == _c)
            return i;
      }
      return -1;
   }
 
   public bool Read()
   {      
      // Once idx is −1, every later call returns false.
      if (idx > -1)
      {
         idx = xmlString.IndexOf("<", idx);
      }    
      if (idx == -1)
      {
         return false;
      }
      idx++;
      int iTagEnd = IndexOf('>', idx);
      int iTagEndAttrib = IndexOf(' ', idx);
      // The name stops at a space only if it comes before '>', so "<item id='3'>" gives "item".
      if (iTagEndAttrib == -1 || iTagEnd < iTagEndAttrib)
      {
         iTagEndAttrib = iTagEnd;
      }
      if (iTagEnd == -1)
      {
         return false;
      }
 
      tagName = xmlString.Substring(idx, iTagEndAttrib - idx);      
      idx=iTagEnd;
      if (tagName.StartsWith("/")) //Closing tag
      {
         isOpeningTag = false;
         tagName = tagName.Remove(0,1);
      }else
      {
         isOpeningTag = true;
      }
      if (isOpeningTag)
      {       
         int iNextTagIdx = xmlString.IndexOf("<", idx);
         if (iNextTagIdx == -1)
         {
            return false;
         }
         // For "<a> hi <b>" the content is "hi"; closing tags leave the previous content in place.
         content = xmlString.Substring(idx + 1, iNextTagIdx - 1 - idx);
         content=content.Trim();
      }
      return true;
   }
   
   public bool Read(string endingTag)
   {
      bool result=Read();
      if(tagName == endingTag && !isOpeningTag)
      {
         result=false;
      }
      return result;
   }
}
