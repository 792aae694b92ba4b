namespace ZenveTor.Models;
